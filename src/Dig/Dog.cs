/*
 * Night-board creature. When clicked, it posts CLICKER_CLICK as a zero-cost SAVE_CREATURE piece,
 * which makes DigFloorController test for a path home. When dug, it runs the base behaviour,
 * builds a road and destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;


namespace Dig
{
    public class Dog : DigClicker
    {
        public int consume;
        public List<string> descList;

        public override void Start()
        {
            base.Start();
        }

        public override void OnMouseUp()
        {
            string desc1 = "白花花哈哈狗";
            descList = new List<string>();
            descList.Add(desc1);
            DigPara panelPara = new DigPara(location, descList, 0, Clicker_Category.SAVE_CREATURE);
            EventManager.Instance.PostNotification(EVENT_TYPE.CLICKER_CLICK, this, panelPara);
        }

        public override void DigMe()
        {
            base.DigMe();
            BuildRoad();
            Destroy(gameObject);
        }

    }
}
