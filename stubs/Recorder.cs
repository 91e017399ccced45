// Stand-in for the Everyplay replay recorder: supported; it keeps its recording and paused state and
// the metadata set, and logs each call.
using System.Collections.Generic;
using UnityEngine;

public static class Everyplay
{
	private static readonly Dictionary<string, object> Metadata = new Dictionary<string, object>();
	private static bool _recording;
	private static bool _paused;

	public static bool IsSupported()
	{
		// Fixed true here, while the real plug-in reports whether the device can use it.
		return true;
	}

	public static bool IsRecordingSupported()
	{
		return true;
	}

	public static void StartRecording()
	{
		_recording = true;
		_paused = false;
		Metadata.Clear();
		Log("recording");
	}

	public static void StopRecording()
	{
		_recording = false;
		_paused = false;
		var metadata = new List<string>();
		foreach (var pair in Metadata)
			metadata.Add(pair.Key + "=" + pair.Value);
		Log("stopped, " + string.Join(", ", metadata.ToArray()));
	}

	public static void PauseRecording()
	{
		_paused = _recording;
		Log("paused");
	}

	public static void ResumeRecording()
	{
		_paused = false;
		Log("resumed");
	}

	public static void SetMetadata(string key, object value)
	{
		Metadata[key] = value;
	}

	public static void ShowSharingModal()
	{
		Log("showing the last replay");
	}

	public static void Show()
	{
		Log("showing the main window");
	}

	private static void Log(string call)
	{
		Debug.Log("Everyplay: " + call + " (recording " + _recording + ", paused " + _paused + ")");
	}
}
