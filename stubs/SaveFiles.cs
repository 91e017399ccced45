// Stand-in for Easy Save 2: a small working replacement. Each value saved under a key persists in one
// file under Application.persistentDataPath and loads back by its type.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class ES2
{
	private static string FilePath
	{
		get { return Path.Combine(Application.persistentDataPath, "saves.txt"); }
	}

	public static void Save<T>(T value, string key)
	{
		var values = Read();
		values[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
		Directory.CreateDirectory(Application.persistentDataPath);
		var lines = new List<string>();
		foreach (var pair in values)
			lines.Add(pair.Key + "\t" + pair.Value);
		File.WriteAllLines(FilePath, lines);
	}

	public static T Load<T>(string key)
	{
		// Only types that Convert.ChangeType handles load back here, while Easy Save also stores
		// Unity types and collections.
		return (T) Convert.ChangeType(Read()[key], typeof (T), CultureInfo.InvariantCulture);
	}

	public static bool Exists(string key)
	{
		return Read().ContainsKey(key);
	}

	private static Dictionary<string, string> Read()
	{
		var values = new Dictionary<string, string>();
		if (!File.Exists(FilePath))
			return values;
		foreach (var line in File.ReadAllLines(FilePath))
		{
			var tab = line.IndexOf('\t');
			if (tab > 0)
				values[line.Substring(0, tab)] = line.Substring(tab + 1);
		}
		return values;
	}
}

public static class ES2GlobalSettings
{
	public static ES2Settings.SaveLocation defaultSaveLocation;
}

public class ES2Settings
{
	public enum SaveLocation
	{
		File
	}
}
