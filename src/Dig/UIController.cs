using UnityEngine;
using UnityEngine.UI;

namespace Dig
{
    /// <summary>
    /// Sits on the object tagged DigCtrl; the map, game, package and cook panels reach each other
    /// through it. It shows the SHOW_INFO texts and sends the skill ids of the skill buttons.
    /// </summary>
    public class UIController : MonoBehaviour, IListener
    {
        public MapController map;
        public DigGameController gameControl;
        public PackageCtrl package;
        public CookController cook;
        public Text infoText;

        void Start()
        {
            EventManager.Instance.AddListener(EVENT_TYPE.SHOW_INFO, this);
        }

        public void OnEvent(EVENT_TYPE eventType, Component sender, Object param = null)
        {
            if (eventType == EVENT_TYPE.SHOW_INFO)
            {
                infoText.text = ((PassString)param).str;
            }
        }

        public void CloseCook()
        {
            cook.gameObject.SetActive(false);
        }

        /// <summary>
        /// For a skill button: posts ACTIVE_SKILL with the skill id (11-13 lower the food a dig
        /// costs, 21-25 improve cooking).
        /// </summary>
        public void ActiveSkill(int skillId)
        {
            EventManager.Instance.PostNotification(EVENT_TYPE.ACTIVE_SKILL, this, new PassInt(skillId));
        }
    }
}
