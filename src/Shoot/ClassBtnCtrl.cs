/*
 * A weapon selection button tied to one bulletType. Clicking it posts the matching weapon event.
 * Every button listens to all three weapon events, so each post updates the whole group: the
 * button for the chosen weapon becomes non-interactable and the others become interactable again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Shoot
{
    public class ClassBtnCtrl : MonoBehaviour, IListener
    {
        public BulletType bulletType;
        private bool isThisBtnSelected;
        /// <summary>
        /// The setter also copies the value to the Button's interactable flag, so setting it to
        /// true makes the button clickable.
        /// </summary>
        public bool IsThisBtnSelected
        {
            get => isThisBtnSelected;
            set
            {
                isThisBtnSelected = value;
                gameObject.GetComponent<Button>().interactable = value;
            }
        }
        // Start is called before the first frame update
        void Start()
        {
            // Registration happens in Start, so a button that has not started yet misses weapon
            // events posted before then.
            EventManager.Instance.AddListener(EVENT_TYPE.WEAPON_NORMAL, this);
            EventManager.Instance.AddListener(EVENT_TYPE.WEAPON_THROUGH, this);
            EventManager.Instance.AddListener(EVENT_TYPE.WEAPON_AOE, this);
        }

        public void BtnClick_ChangeWeapon()
        {
            switch (bulletType)
            {
                case BulletType.Normal:
                    EventManager.Instance.PostNotification(EVENT_TYPE.WEAPON_NORMAL, this);
                    break;
                case BulletType.Through:
                    EventManager.Instance.PostNotification(EVENT_TYPE.WEAPON_THROUGH, this);
                    break;
                case BulletType.AOE:
                    EventManager.Instance.PostNotification(EVENT_TYPE.WEAPON_AOE, this);
                    break;
                default:
                    break;
            }
        }

        public void OnEvent(EVENT_TYPE eventType, Component sender, Object param)
        {
            switch (eventType)
            {
                // Example: when WEAPON_THROUGH is posted, the Through button is disabled and the
                // Normal and AOE buttons are enabled.
                case EVENT_TYPE.WEAPON_NORMAL:
                {
                    gameObject.GetComponent<Button>().interactable = bulletType == BulletType.Normal ? false : true;
                    break;
                }
                case EVENT_TYPE.WEAPON_THROUGH:
                {
                    gameObject.GetComponent<Button>().interactable = bulletType == BulletType.Through ? false : true;
                    break;
                }
                case EVENT_TYPE.WEAPON_AOE:
                {
                    gameObject.GetComponent<Button>().interactable = bulletType == BulletType.AOE ? false : true;
                    break;
                }
                default:
                    break;
            }
        }
    }

}
