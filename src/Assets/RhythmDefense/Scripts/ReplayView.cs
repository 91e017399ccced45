/*
 * Exposes the injected ReplayObserver's last-replay and main-window calls as MonoBehaviour
 * methods, so a scene object can call them.
 */
using Assets.RhythmDefense.Scripts.Game;
using UnityEngine;
using Zenject;

namespace Assets.RhythmDefense.Scripts
{
    public class ReplayView : MonoBehaviour
    {
        [Inject]
        private ReplayObserver _replay;

        public void ShowLastReplay()
        {
            _replay.ShowLastReplay();
        }

        public void ShowMainWindow()
        {
            _replay.ShowMainWindow();
        }
    }
}
