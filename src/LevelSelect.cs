/*
 * One level button on the level select screen. It shows the level number, lock state, stars and
 * saved percent from the save, and starts the level through GameView only when the level is
 * unlocked. The display is filled after injection and refreshed whenever the game status changes
 * to LevelSelect, so results saved during play appear on return.
 */
using Assets._BeatDefense.Scripts.Game;
using Assets._BeatDefense.Scripts.Game.Scores;
using Assets.RhythmDefense.Scripts.Game;
using Assets.RhythmDefense.Scripts.Game.Saves;
using eDriven.Core.Signals;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class LevelSelect : MonoBehaviour
{
    /// <summary>
    /// Zero-based. NaturalLevelNumber adds one for display, so level 0 shows 01.
    /// </summary>
    public int LevelNumber;
    public GameView GameView;
    public Text LevelNumberText;
    public Sprite UnlockedSprite;
    public Sprite LockedSprite;
    public Color LockedColor;
    public Color UnlockedColor;
    public GameObject StarsParent;
    public Text PercentText;
    private Image _iconImage;

    [Inject]
    private ISave _save;
    [Inject]
    private IGame _game;
    [Inject]
    private ILeaderBoard _leaderboard;

    public int NaturalLevelNumber
    {
        get { return LevelNumber + 1; }
    }

    private bool IsUnlocked
    {
        get { return _save.IsLevelUnlocked(LevelNumber); }
    }

    [PostInject]
    private void Initialize()
    {
        _iconImage = GetComponent<Image>();
        LevelNumberText.text = string.Format("{0:D2}", NaturalLevelNumber);
        RecheckLevel();
        _game.StatusChanged.Connect(OnGameStatusChanged);
    }

    private void OnGameStatusChanged(params object[] parameters)
    {
        // The status is expected in the first parameter.
        var status = (Assets.RhythmDefense.Scripts.Game.Status) parameters[0];
        if (status == Assets.RhythmDefense.Scripts.Game.Status.LevelSelect)
        {
            RecheckLevel();
        }
    }

    private void RecheckLevel()
    {
        SetSprite();
        SetStarNumber();
        SetPercent();
    }

    private void SetStarNumber()
    {
        var stars = _save.LevelStars(LevelNumber);
        // StarsParent needs at least three children, and at least as many as the saved star count,
        // or GetChild throws. All three are hidden first, then the first stars-count children are
        // shown.
        for (int i = 0; i < 3; i++)
        {
            StarsParent.transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < stars; i++)
        {
            StarsParent.transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    private void SetPercent()
    {
        var percent = _save.LevelPercent(LevelNumber);
        // Locked levels show no percent text.
        if (IsUnlocked)
        {
            PercentText.text = string.Format("{0}%", percent);
        }
        else { PercentText.text = string.Empty; }
    }

    private void SetSprite()
    {
        if (IsUnlocked)
        {
            _iconImage.sprite = UnlockedSprite;
            LevelNumberText.color = UnlockedColor;
        }
        else
        {
            _iconImage.sprite = LockedSprite;
            LevelNumberText.color = LockedColor;
        }
    }

    public void Click()
    {
        if (IsUnlocked)
        {
            GameView.Play(LevelNumber);
        }
    }
}
