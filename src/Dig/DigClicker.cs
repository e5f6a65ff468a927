/*
 * Base class for clickable map objects. Each instance registers for DIG events and calls the
 * overridable DigMe when the event's location equals its own. It also offers helpers that post
 * OPERATE_VALUE and BUILD_ITEM notifications for subclasses.
 */
using System;
using UnityEngine.Tilemaps;
using UnityEngine;

namespace Dig  {
	public class DigClicker : MonoBehaviour , IListener {

		public bool isWalk;
		public bool isZombie;
		public bool isHome;
		public Vector3 location;

		public virtual int Damage() {
			return 0;
		}

		// Use this for initialization
		public virtual void Start () {
			EventManager.Instance.AddListener( EVENT_TYPE.DIG , this );
		}

		public virtual void OnMouseUp() {
		}

		public void OnEvent( EVENT_TYPE eventType , Component sender , UnityEngine.Object param = null  ) {
			// The location check decides whether this instance reacts to a DIG notification.
			if( eventType == EVENT_TYPE.DIG && CheckLoc( (DigPara)param ) ) {
				DigMe();
			}
		}

		public bool CheckLoc(DigPara inPara) {
			// Unity's Vector3 == compares approximately, so tiny float differences still count as
			// a match.
			if(inPara.loc == this.location) {
				return true;
			}
			return false;
		}

		protected void ConsumeDigValue(int _consume ) {
			// A cost is expressed by posting the negated amount. ConsumeDigValue passes no
			// category, while ConsumeBullet passes Bullet.
			OperateValuePara consumeTmp = new OperateValuePara(-_consume);
			EventManager.Instance.PostNotification(EVENT_TYPE.OPERATE_VALUE , this , consumeTmp);
		}

		public void ConsumeBullet( int _consume ) {
			OperateValuePara consumeTmp = new OperateValuePara(-_consume, OperateValueCategory.Bullet);
			EventManager.Instance.PostNotification(EVENT_TYPE.OPERATE_VALUE , this , consumeTmp);
		}

		protected void BuildRoad() {
			BuildItemPara tmpBuildItemPara = new BuildItemPara(ItemCategory.Road , location);
			EventManager.Instance.PostNotification(EVENT_TYPE.BUILD_ITEM , this , tmpBuildItemPara);
		}
		public virtual void DigMe() {

		}

		public bool IsWalkable()
		{
			return isWalk;
		}
		public bool IsZombie()
		{
			return isZombie;
		}
		public bool IsHome()
		{
			return isHome;
		}

	}
}
