/*
 * At Start, replaces the sibling Text with the string Language.Get returns for LocalizationKey,
 * turning literal backslash-n pairs into line breaks.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.RhythmDefense.Scripts.Localization
{
    public class TranslateLabel : MonoBehaviour
    {
        public string LocalizationKey;
        private Text _text;

        public void Start()
        {
            _text = GetComponent<Text>();
            _text.text = Language.Get(LocalizationKey).Replace("\\n", "\n");
        }
    }
}
