/*
 * Passes an error message straight to Unity's Debug.LogError.
 */
using UnityEngine;

public static class DebugTools
{
	public static void LogError(string message)
	{
		Debug.LogError(message);
	}
}
