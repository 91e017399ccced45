/*
 * Initialises the FB SDK on start and, once that is done, reports an app activation.
 */
using UnityEngine;

public class InitFacebook : MonoBehaviour
{
	public void Start()
	{
		FB.Init(OnInitComplete);
	}

	private static void OnInitComplete()
	{
		FB.ActivateApp();
	}
}
