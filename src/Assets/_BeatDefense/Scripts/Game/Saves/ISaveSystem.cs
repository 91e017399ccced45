/*
 * Key-value store that saves ints and bools and loads ints, bools or strings, each load taking a
 * default.
 */
namespace Assets._BeatDefense.Scripts.Game.Saves
{
    public interface ISaveSystem
    {
        void Save(string key, int value);
        void Save(string key, bool value);

        int Load(string key, int defaultValue);
        bool Load(string key, bool defaultValue);
        string Load(string key, string defaultValue);
    }
}
