/*
 * Serializable song description: tempo in whole BPM, a difficulty range, file name and display
 * metadata.
 */
using System;

namespace Assets.RhythmDefense.Scripts.Beat
{
    [Serializable]
    public struct Song
    {
        public int BPM;

        public int MinDifficulty;
        public int MaxDifficulty;

        public string FileName;
        public string Name;

        public string Artist;
        public string Album;
    }
}
