/*
 * Loads the scene named Game as soon as Start runs.
 */
using UnityEngine;

namespace Assets.RhythmDefense.Scripts
{
    public class SkipEmptyScene : MonoBehaviour
    {
        public void Start()
        {
            Application.LoadLevel("Game");
        }
    }
}
