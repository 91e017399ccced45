/*
 * Reveals a text in a sibling Text as Progress goes from 0 to 1. The leading characters are fixed,
 * and a short random tail from RandomizedString follows them. After injection the text is either
 * used as is or translated through Language.Get. SetFinalText can swap it later, without
 * translation.
 */
using UnityEngine;
using UnityEngine.UI;

public class TypeWriter : MonoBehaviour
{
    public string FinalText;
    public bool DontTranslate;
    public int RandomTailSize = 2;
    [Range(0, 1)]
    public float Progress;
    private Text _text;
    private string _shownText;
    private Assets.RhythmDefense.Scripts.Game.UI.RandomizedString _randomizedString;
    [Zenject.Inject]
    private Assets.RhythmDefense.Scripts.Game.UI.RandomizedString.Factory _randomizedStringFactory;

    public void Awake()
    {
        _text = GetComponent<Text>();
    }

    [Zenject.PostInject]
    public void PostInject()
    {
        string finalText;
        if (DontTranslate)
        {
            finalText = FinalText;
        }
        else
        {
            finalText = Language.Get(FinalText).Replace("\\n", "\n");
        }
        _shownText = finalText;
        _randomizedString = _randomizedStringFactory.Create(finalText, RandomTailSize);
    }

    public void Update()
    {
        // The label stays empty until PostInject has built the randomizer, and whenever Progress
        // is about 0.
        if (_randomizedString == null || Mathf.Abs(Progress) < .001f)
        {
            _text.text = string.Empty;
            return;
        }
        var numberOfAlreadyFixedChars = GetNumberOfAlreadyFixedChars();
        // Only a Progress above 1, which MultipleTypeWriter can supply, gets past the length. The
        // component then disables itself and leaves the label with whatever it showed last.
        if (numberOfAlreadyFixedChars > _shownText.Length)
        {
            enabled = false;
            return;
        }
        _text.text = _randomizedString.RandomizeFromIndex(numberOfAlreadyFixedChars);
    }

    private int GetNumberOfAlreadyFixedChars()
    {
        // E.g. a 10-character text with Progress 0.25 fixes ceil(2.5) = 3 characters.
        var charProgress = 1f/_shownText.Length;
        return Mathf.CeilToInt(Progress/charProgress);
    }

    public void SetFinalText(string newFinalText)
    {
        FinalText = newFinalText;
        _shownText = FinalText;
        _randomizedString = _randomizedStringFactory.Create(FinalText, RandomTailSize);
    }
}
