/*
 * Shows Score scaled by Progress in a sibling Text every frame, in the editor too, with group
 * separators and no decimals.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.RhythmDefense.Scripts.Game.UI
{
    [ExecuteInEditMode]
    public class AnimateScoreSum : MonoBehaviour
    {
        public int Score;
        [Range(0, 1)]
        public float Progress;
        private Text _text;

        public void Awake()
        {
            _text = GetComponent<Text>();
        }

        public void Update()
        {
            float progressScore = Score*Progress;
            // The n0 format follows the current culture; for example, 20000 at Progress 0.5 shows
            // 10,000 under an English culture.
            _text.text = string.Format("{0:n0}", progressScore);
        }
    }
}
