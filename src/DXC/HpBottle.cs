/*
 * A pickup that plays the base pickup sound when collected, posts GET_ITEM with the name
 * "hpBottle" and addHp, then posts an INFO_POPUP showing the HP gained.
 */
using UnityEngine;

namespace DXC
{
    public class HpBottle : IItemBase
    {

        public int addHp;
        // Start is called before the first frame update
        void Start()
        {

        }
        public override void GetItem()
        {
            base.GetItem();
            GetItemPara data = new GetItemPara("hpBottle", addHp);
            EventManager.Instance.PostNotification(EVENT_TYPE.GET_ITEM, this, data);
            PassString para = new PassString("生命 + " + addHp);
            EventManager.Instance.PostNotification(EVENT_TYPE.INFO_POPUP, this, para);

        }
    }
}
