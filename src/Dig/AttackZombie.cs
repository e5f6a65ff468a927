/*
 * A clickable zombie. On mouse release it posts a CLICKER_CLICK notification describing itself.
 * When DigClicker reports a DIG at its location, it spends bullets, requests a road at its spot
 * and destroys itself.
 */
using System.Collections.Generic;
using UnityEngine.Tilemaps;
using UnityEngine;

namespace Dig {
	public class AttackZombie : DigClicker
	{
		public string desc1 = "哭唧唧丧尸";
		public string desc2 = "性格暴躁的丧尸";	
		public string desc3 = "晚上过去造成房屋 1 伤害";

		public List<string> descList = new List<string>();

		public int consume = 1;

		public override void Start()
		{
			base.Start();
			// Clearing first drops any entries serialized from the inspector, so the list holds
			// exactly these three descriptions in order.
			descList.Clear();
			descList.Add(desc1);
			descList.Add(desc2);
			descList.Add(desc3);
		}

		public override void OnMouseUp()
		{
			print("On mouse up");
			DigPara tmpPara = new DigPara(location , descList , consume , Clicker_Category.ZOMBIE);
			EventManager.Instance.PostNotification(EVENT_TYPE.CLICKER_CLICK , this , tmpPara);
		}

		public override void DigMe()
		{
			base.DigMe();
			ConsumeBullet(consume);
			print("kill a zombie");
			BuildRoad();
			Destroy(this.gameObject);
		}

		public int damage = 1;
		public override int Damage()
		{
			return damage;
		}
	}
}
