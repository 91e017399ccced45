using UnityEngine;

[ExecuteInEditMode]
public class PlayTutorialMetronome : MonoBehaviour {
	public AudioClip Metronome;
	public AudioClip Explosion;
	public AudioClip MissileExplosion;
    public AudioClip Shutdown;
	//an empty function

	public PlayTutorialMetronome (){

	}
	public void Play(){ //Replace the clip that will be played with the Metronome clip.
		// Every effect shares this one AudioSource, so assigning a new clip and calling Play cuts
		// off any effect still sounding. An AudioSource must be on this GameObject.
		GetComponent<AudioSource>().clip = Metronome; 
		GetComponent<AudioSource>().Play ();
	}
	public void PlayExplosion(){ //Play explosion sound effect.
		GetComponent<AudioSource>().clip = Explosion; 
		GetComponent<AudioSource>().Play ();
	}
	public void PlayMissileExplosion(){ //Play missile explosion sound effect.
		GetComponent<AudioSource>().clip = MissileExplosion; 
		GetComponent<AudioSource>().Play ();
	}
    public void PlayShutdown()
    { //Plays the power down clip.
        GetComponent<AudioSource>().clip = Shutdown;
        GetComponent<AudioSource>().Play();
    }
}
