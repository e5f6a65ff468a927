/*
 * Tree that players can click and dig. Releasing the mouse posts its location, drop-odds text and
 * cost. DigMe posts the cost as a negative value change, rolls one of three items by a 70/20/10
 * split, posts that item, then destroys the tree.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Dig{
    public class Tree : DigClicker
    {
        public Dictionary<int, string> tmpDic = new Dictionary<int, string>();
        Clicker_Category category;

        public List<string> descList = new List<string>();
        public int consume=3;

        public List<Item> DigerGetList;

        /// <summary>
        /// Start
        /// </summary>
        public override void Start()
        {
            base.Start();

            // Replaces any inspector entries so that the shown odds match the thresholds used in
            // DigMe.
            descList = new List<string>();

            descList.Add("70% 光溜溜圆滚木");
            descList.Add("20% 秃秃秃圆滚木");
            descList.Add("10% 长头发圆滚木");
        }


    public override void OnMouseUp()
    {
        DigPara digPara = new DigPara(location,descList,consume);
        EventManager.Instance.PostNotification(EVENT_TYPE.CLICKER_CLICK, this, digPara);
    }

    public override void DigMe(){
        OperateValuePara consumePara = new OperateValuePara(-consume);
        EventManager.Instance.PostNotification(EVENT_TYPE.OPERATE_VALUE,this,consumePara);



        print("Tree Dig me ");

        // The integer Range excludes 100, so odds runs from 0 to 99. For example, 85 picks
        // DigerGetList[1]. The list needs at least three items.
        int odds = UnityEngine.Random.Range(0,100);
        Item item;

        if (odds<70){
            print("光溜溜圆滚木");
            item = DigerGetList[0];
        }else if(odds<90){
            print("秃秃秃圆滚木");
            item = DigerGetList[1];

        }else{
            print("长头发圆滚木");
            item =DigerGetList[2];
        }

        ItemPara itemPara= new ItemPara(item,1);
        EventManager.Instance.PostNotification(EVENT_TYPE.GET_ITEM,this,itemPara);


        Destroy(gameObject);
    }
    
    }
}
