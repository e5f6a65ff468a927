/*
 * Mirrors PlayerManager's energy arrays onto sliders by index. Slider i shows energy[i] out of
 * maxEnergy[i], is refreshed every frame, and is drawn at half opacity while bulletEnabled[i] is
 * false. Each PlayerManager array must be at least as long as energySliders. On ENERGY_REFRESH
 * every slider's range is reloaded and the slider is filled to the new maximum.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Shoot
{
    public class EnergySlidersCtrl : MonoBehaviour, IListener
    {
        [Header("能量槽")]
        public Slider[] energySliders;

        // Start is called before the first frame update
        void Start()
        {
            for (int i = 0; i < energySliders.Length; i++)
            {
                energySliders[i].value = PlayerManager.Instance.maxEnergy[i];
                energySliders[i].maxValue = PlayerManager.Instance.maxEnergy[i];
            }
            EventManager.Instance.AddListener(EVENT_TYPE.ENERGY_REFRESH, this);
        }

        // Update is called once per frame
        void Update()
        {
            for (int i = 0; i < energySliders.Length; i++)
            {
                    energySliders[i].value = PlayerManager.Instance.energy[i];
                }
            for (int i = 0; i < energySliders.Length; i++)
            {
                // Each slider needs a CanvasGroup; alpha 0.5 marks a bullet type as disabled.
                if (!PlayerManager.Instance.bulletEnabled[i])
                {
                    energySliders[i].GetComponent<CanvasGroup>().alpha = 0.5f;
                }
                else
                {
                    energySliders[i].GetComponent<CanvasGroup>().alpha = 1f;
                }
            }
        }
        public void OnEvent(EVENT_TYPE eventType, Component sender, Object param = null)
        {
            switch (eventType)
            {
                case EVENT_TYPE.ENERGY_REFRESH:
                    {
                        for (int i = 0; i < energySliders.Length; i++)
                        {
                            // maxValue is set before value, so the full amount fits inside the new
                            // range.
                            energySliders[i].maxValue = PlayerManager.Instance.maxEnergy[i];
                            energySliders[i].value = PlayerManager.Instance.maxEnergy[i];
                        }
                        break;
                    }
            }
        }
    }
}
