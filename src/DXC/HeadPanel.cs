/*
 * Keeps the header's HP, gold and attack labels current. Awake registers this panel with the
 * EventManager for the three player change events, and OnEvent passes each event's PassString text
 * to the matching label setter.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DXC
{
    public class HeadPanel : MonoBehaviour, IListener
    {
        public Text hpText;
        public Text goldText;
        // Don't Delete Others Need to use!!!
        public Text attackText;

        /// <summary>
        /// Needs EventManager's Awake to have run first, since Instance is null until then.
        /// </summary>
        private void Awake()
        {
            //消息监听注册
            EventManager.Instance.AddListener(EVENT_TYPE.PLAYER_ATTACK_CHANGE, this);
            EventManager.Instance.AddListener(EVENT_TYPE.PLAYER_GOLD_CHANGE, this);
            EventManager.Instance.AddListener(EVENT_TYPE.PLAYER_HP_CHANGE, this);
        }

        private void Start()
        {
        }
        public void OnEvent(EVENT_TYPE eventType, Component sender, Object param = null)
        {
            // Each case casts param to PassString, so senders of these events must pass one;
            // another type throws InvalidCastException and a null param throws on passStr.
            switch (eventType)
            {
                case EVENT_TYPE.PLAYER_GOLD_CHANGE:
                    GoldChange(((PassString)param).passStr);
                    break;
                case EVENT_TYPE.PLAYER_HP_CHANGE:
                    HpChange(((PassString)param).passStr);
                    break;
                case EVENT_TYPE.PLAYER_ATTACK_CHANGE:
                    AttackChange(((PassString)param).passStr);
                    break;
            }
        }

        private void AttackChange(string inStr)
        {
            attackText.text = inStr;
        }

        private void GoldChange(string inStr)
        {
            goldText.text = inStr;
        }

        private void HpChange(string inStr)
        {
            if (hpText == null)
            {
                //因为刷新buff面板没有改此方法，以防万一加这么一句
                this.hpText = this.transform.Find("hpText").GetComponent<Text>();
            }

            this.hpText.text = inStr;
        }
    }
}
