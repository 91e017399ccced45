// Stand-in for the localisation plug-in's Language class: answers a key's text from the strings file
// that ships with the game (Assets/Resources/Languages/English.txt, one "key=text" a line).
using System;
using System.Collections.Generic;
using System.IO;

public static class Language
{
	private static Dictionary<string, string> _strings;

	/// <summary>
	/// A key the file lacks answers itself.
	/// </summary>
	public static string Get(string key)
	{
		if (_strings == null)
		{
			_strings = new Dictionary<string, string>();
			var file = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", "Languages", "English.txt");
			foreach (var line in File.ReadAllLines(file))
			{
				var equals = line.IndexOf('=');
				if (equals > 0)
					_strings[line.Substring(0, equals)] = line.Substring(equals + 1);
			}
		}
		string text;
		return _strings.TryGetValue(key, out text) ? text : key;
	}
}
