/*
 * Centre piece of the board. Clicking it posts GO_HOME with no payload, and its slider and text
 * show the durability DigFloorController writes.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

namespace Dig
{
    public class Home : DigClicker
    {
        public string desc;
        public Slider durableSlider;
        public Text durableText;

        public override void Start()
        {
            base.Start();
        }

        public override void OnMouseUp()
        {
            EventManager.Instance.PostNotification(EVENT_TYPE.GO_HOME, this, null);
        }

        public bool IsWalkable()
        {
            return true;
        }
    }
}
