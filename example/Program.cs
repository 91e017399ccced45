/*
 * Reads --seed and --save option pairs, starts the player on the "Start" scene, then runs one
 * action per line of standard input. Blank lines and lines starting with "#" are skipped. Every
 * other line is echoed with "> " after any pending repeat count. An ArgumentException ends only
 * that line: its message is printed and the session goes on.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays the game from the player's actions on standard input, one a line, until the input ends.
/// Arguments: --seed N repeats a session's randomness, --save FOLDER keeps the saves there.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		// Options are read in pairs, so a trailing option without a value is ignored.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--seed")
				UnityEngine.Random.seed = int.Parse(args[i + 1]);
			if (args[i] == "--save")
				Application.persistentDataPath = args[i + 1];
		}
		var player = new Player(Console.Out);
		player.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			var words = line.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
				continue;
			player.EndRepeats();
			Console.WriteLine("> " + line);
			try
			{
				Run(player, words);
			}
			catch (ArgumentException e)
			{
				Console.WriteLine(e.Message);
			}
		}
		player.EndRepeats();
	}

	private static void Run(Player player, string[] words)
	{
		switch (words[0])
		{
			case "wait":
				player.Wait(Number(words[1]));
				break;
			case "tap":
				player.Tap(int.Parse(words[1]));
				break;
			case "hit":
				player.Hit(words.Length > 1 ? Number(words[1]) : 0);
				break;
			case "call":
				// For "call Obj Method a b", the words after the method name become its arguments;
				// with none, the array is empty.
				var arguments = new string[words.Length - 3];
				Array.Copy(words, 3, arguments, 0, arguments.Length);
				player.Call(words[1], words[2], arguments);
				break;
			case "set":
				player.Set(words[1], words[2], words[3]);
				break;
			case "tilt":
				player.Tilt(Number(words[1]), Number(words[2]));
				break;
			default:
				Console.WriteLine("unknown action: " + words[0]);
				break;
		}
	}

	private static float Number(string word)
	{
		// The invariant culture makes "0.5" parse the same on every locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
}
