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
            // The value 5 is fixed here and does not come from addHp.
            GetItemPara data = new GetItemPara("hpBottle", 5);
            EventManager.Instance.PostNotification(EVENT_TYPE.GET_ITEM, this, data);
            // The popup shows addHp, but the value passed to GET_ITEM above is the fixed 5.
            PassString para = new PassString("生命 + " + addHp);
            EventManager.Instance.PostNotification(EVENT_TYPE.INFO_POPUP, this, para);

        }
    }
}
