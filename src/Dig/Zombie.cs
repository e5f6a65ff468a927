/*
 * A clickable zombie with a single description. Like AttackZombie, it reports clicks through
 * CLICKER_CLICK, and on a matching DIG it spends bullets, requests a road and destroys itself
 * without calling base.DigMe.
 */
using System.Collections.Generic;
using UnityEngine.Tilemaps;
using UnityEngine;

namespace Dig {
	public class Zombie : DigClicker
	{
		public string desc = "";

		public List<string> descList = new List<string>();

		public int consume = 1;
		public int damage;

		public override void Start()
		{
			base.Start();
			desc = "呆萌萌小僵尸";
			// The list isn't cleared first, so any inspector entries stay ahead of this one.
			descList.Add(desc);
		}

		public override void OnMouseUp()
		{
			print("On mouse up");
			DigPara tmpPara = new DigPara(location , descList , consume , Clicker_Category.ZOMBIE);
			EventManager.Instance.PostNotification(EVENT_TYPE.CLICKER_CLICK , this , tmpPara);
		}

		public override void DigMe()
		{
			ConsumeBullet(consume);
			print("kill a zombie");
			BuildRoad();
			Destroy(this.gameObject);
		}
	}
}
