/*
 * Builds a partly revealed string: the first characters of a fixed text, followed by a short run
 * of random characters from the injected IRandom. Instances come from the nested Factory, which
 * passes the text and the tail length. Because _random is set by field injection, RandomTail needs
 * injection to have happened first.
 */
using System;
using System.Text;

namespace Assets.RhythmDefense.Scripts.Game.UI
{
    public class RandomizedString
    {
        private readonly string _finalText;
        private readonly int _randomTailSize;
        [Zenject.Inject]
        private IRandom _random;

        public RandomizedString(string finalText, int randomTailSize)
        {
            _finalText = finalText;
            _randomTailSize = randomTailSize;
        }

        /// <summary>
        /// For HELLO with tail size 2, index 3 gives HEL plus two random characters and index 4
        /// gives HELL plus one. Index 0 gives only the random tail, and a negative index makes
        /// Substring throw.
        /// </summary>
        public string RandomizeFromIndex(int startingIndex)
        {
            if (_finalText == string.Empty)
            {
                return string.Empty;
            }
            if (startingIndex == 0)
            {
                return RandomTail(startingIndex);
            }
            if (startingIndex >= _finalText.Length)
            {
                return _finalText;
            }
            var builder = new StringBuilder(_finalText.Length);
            var firstPart = _finalText.Substring(0, startingIndex);
            builder.Append(firstPart);
            var randomTail = RandomTail(startingIndex);
            builder.Append(randomTail);
            return builder.ToString();
        }

        private string RandomTail(int startingIndex)
        {
            var tailSize = Math.Min(_finalText.Length - startingIndex, _randomTailSize);
            var builder = new StringBuilder(tailSize);
            for (int i = 0; i < tailSize; i++)
            {
                builder.Append(_random.RandomCharacter());
            }
            return builder.ToString();
        }

        public class Factory : Zenject.Factory<string, int, RandomizedString>
        {
        }
    }
}
