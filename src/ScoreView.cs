/*
 * Mirrors the injected score in a sibling Text and passes the multiplier to an Animator integer
 * parameter on every ScoreChanged signal.
 */
using Assets._BeatDefense.Scripts.Game.Scores;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class ScoreView : MonoBehaviour
{
    [Inject]
    private IScore _score;
    private Text _scoreText;
    public Animator Animator;

    public void Awake()
    {
        _scoreText = GetComponent<Text>();
    }

    [PostInject]
    public void Initialize()
    {
        _score.ScoreChanged.Connect(OnScoreChanged);
    }

    private void OnScoreChanged(params object[] parameters)
    {
        SetScore();
        // With Score as the IScore, the signal fires when Value changes, which is before AddKill
        // raises the multiplier. A raised multiplier therefore reaches the Animator on the next
        // score change.
        SetMultiplier();
    }

    private void SetScore()
    {
        _scoreText.text = string.Format("{0:n0}", _score.Value);
    }

    private void SetMultiplier()
    {
        Animator.SetInteger("Multiplier", _score.Multiplier);
    }
}
