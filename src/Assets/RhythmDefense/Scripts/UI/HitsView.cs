/*
 * Shows health on a slider and with three overlay objects. All overlays start hidden. After
 * injection the view follows the save's HealthChanged signal and plays a sibling AudioSource
 * whenever health drops.
 */
using Assets.RhythmDefense.Scripts.Game.Saves;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Assets.RhythmDefense.Scripts.UI
{
    public class HitsView : MonoBehaviour
    {
        [Inject]
        private ISave _save;

        public Slider HealthSlider;
        public GameObject Hit1;
        public GameObject Hit2;
        public GameObject Hit3;
        private int _previousHealth;

        public void Awake()
        {
            Hit1.SetActive(false);
            Hit2.SetActive(false);
            Hit3.SetActive(false);
        }

        [PostInject]
        public void PostInject()
        {
            _save.HealthChanged.Connect(OnHealthChanged);
            _previousHealth = _save.Health;
        }

        private void OnHealthChanged(params object[] parameters)
        {
            HealthSlider.value = _save.Health;
            // The drop check must read _previousHealth before the next line overwrites it.
            if (_previousHealth > _save.Health)
            {
                GetComponent<AudioSource>().Play();
            }
            _previousHealth = _save.Health;
            // The thresholds stack, so health 4 shows Hit1 and Hit2. Only health of 7 or more
            // hides the overlays, so rising from 2 to 5 leaves Hit3 shown.
            if (_save.Health < 7)
            {
                Hit1.SetActive(true);
            }
            if (_save.Health < 5)
            {
                Hit2.SetActive(true);
            }
            if (_save.Health < 3)
            {
                Hit3.SetActive(true);
            }
            if (_save.Health >= 7)
            {
                Hit1.SetActive(false);
                Hit2.SetActive(false);
                Hit3.SetActive(false);
            }
        }
    }
}
