/*
 * Stores and loads int, bool and string values through ES2 under string keys, returning a supplied
 * default when a key is absent.
 */
namespace Assets._BeatDefense.Scripts.Game.Saves
{
	public class ES2SaveSystem : ISaveSystem
	{
		public ES2SaveSystem()
		{
			// This sets ES2's global default, so it affects every ES2 call in the process, not
			// only this instance.
			ES2GlobalSettings.defaultSaveLocation=ES2Settings.SaveLocation.File;
		}

		public void Save(string key, int value)
		{
			ES2.Save(value, key);
		}

		public void Save(string key, bool value)
		{
			ES2.Save(value, key);
		}

		public int Load(string key, int defaultValue)
		{
			return LoadIfExists(key, defaultValue);
		}

		public bool Load(string key, bool defaultValue)
		{
			return LoadIfExists(key, defaultValue);
		}

		public string Load(string key, string defaultValue)
		{
			return LoadIfExists(key, defaultValue);
		}

		/// <summary>
		/// Checking Exists first means a missing key returns defaultValue rather than reaching
		/// ES2.Load.
		/// </summary>
		private static T LoadIfExists<T>(string key, T defaultValue)
		{
			return ES2.Exists(key) ? ES2.Load<T>(key) : defaultValue;
		}
	}
}
