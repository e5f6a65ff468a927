/*
 * A sword pickup: collecting it plays the base pickup sound, posts GET_ITEM with swordName, and
 * posts an INFO_POPUP naming the sword. Only the name goes into GetItemPara, so its value is 0.
 */
using UnityEngine;

namespace DXC
{
    public class ItemSword : IItemBase
    {
        public string swordName;
        public int addAttack;
        // Start is called before the first frame update
        void Start()
        {

        }
        public override void GetItem()
        {
            print("sword getItem func");
            base.GetItem();
            GetItemPara data = new GetItemPara(this.swordName);
            EventManager.Instance.PostNotification(EVENT_TYPE.GET_ITEM, this, data);
            PassString para = new PassString("获得 " + swordName);
            EventManager.Instance.PostNotification(EVENT_TYPE.INFO_POPUP, this, para);
        }

    }
}
