/*
 * Asks Unity for a target of 60 frames per second at Start.
 */
using UnityEngine;

namespace Assets.RhythmDefense.Scripts
{
    public class SetFPS : MonoBehaviour
    {
        void Start()
        {
            Application.targetFrameRate = 60;
        }
    }
}
