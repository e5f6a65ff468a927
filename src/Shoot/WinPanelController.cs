/*
 * Shows the win panel two seconds after a BATTLE_WIN event unless a BATTLE_FAIL arrived first, and
 * offers upgrade and next-level buttons. Start registers with EventManager for both events.
 * ClickNextLevelBtn posts NEW_LEVEL_ENTER and hides the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Shoot
{
    public class WinPanelController : MonoBehaviour, IListener
    {
        public UnityEngine.UI.Button upgradeBtn;
        public UnityEngine.UI.Button nextLevelBtn;

        public UnityEngine.GameObject upgradeGo;
        public UnityEngine.GameObject winPanelGo;
        /// <summary>
        /// Set by BATTLE_FAIL; once true, later BATTLE_WIN events do not show the panel, and Start
        /// is the only place that clears it.
        /// </summary>
        bool isFailed;

        // Use this for initialization
        void Start()
        {
            isFailed = false;

            upgradeBtn.onClick.AddListener(ClickUpgradeBtn);
            nextLevelBtn.onClick.AddListener(ClickNextLevelBtn);

            EventManager.Instance.AddListener(EVENT_TYPE.BATTLE_WIN, this);
            EventManager.Instance.AddListener(EVENT_TYPE.BATTLE_FAIL, this);
        }

        // 升级
        public void ClickUpgradeBtn()
        {
            upgradeGo.SetActive(true);

        }

        public void ClickNextLevelBtn()
        {
            EventManager.Instance.PostNotification(EVENT_TYPE.NEW_LEVEL_ENTER, this, null);
            winPanelGo.SetActive(false);
        }

        public void OnEvent(EVENT_TYPE eventType, Component sender, UnityEngine.Object param = null)
        {
            switch (eventType)
            {
                case EVENT_TYPE.BATTLE_WIN:
                    // The flag is checked when the win event arrives, so a fail that comes during
                    // the two-second wait does not stop the panel from showing.
                    if (!isFailed)
                    {
                        StartCoroutine(WaitAndShow());
                    }
                    break;
                case EVENT_TYPE.BATTLE_FAIL:
                    isFailed = true;
                    break;
                default:
                    break;
            }
        }

        IEnumerator WaitAndShow()
        {
            yield return new WaitForSeconds(2);
            winPanelGo.SetActive(true);
        }
    }

}
