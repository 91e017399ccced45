// Stand-in for 2D Toolkit's camera and sprite animator: they keep the frame and colour they are told.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	public static tk2dCamera Instance
	{
		get { return FindObjectOfType<tk2dCamera>(); }
	}
}

public class tk2dBaseSprite
{
	public Color color = Color.white;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public readonly tk2dBaseSprite Sprite = new tk2dBaseSprite();
	public int CurrentFrame;

	public void SetFrame(int currentFrame)
	{
		CurrentFrame = currentFrame;
	}
}
