// Stand-in for the Facebook SDK's sign-in and sharing: Init calls back, Login logs in and calls back
// with no error, and Feed logs and keeps the post it was given.
using System;
using System.Collections.Generic;
using UnityEngine;

public class FBResult
{
	public string Error { get; private set; }
}

public static class FB
{
	private static string _lastPost;

	public static bool IsLoggedIn { get; private set; }

	public static void Init(Action onInitComplete)
	{
		onInitComplete();
	}

	public static void ActivateApp()
	{
		Debug.Log("FB: app activated");
	}

	public static void Login(string scope, Action<FBResult> callback)
	{
		IsLoggedIn = true;
		Debug.Log("FB: logged in for " + scope);
		callback(new FBResult());
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription,
		string picture, string mediaSource, string actionName, string actionLink, string reference,
		Dictionary<string, string[]> properties, Action<FBResult> callback)
	{
		_lastPost = linkName + " | " + linkCaption + " | " + link;
		Debug.Log("FB: posted " + _lastPost);
		if (callback != null)
			callback(new FBResult());
	}
}
