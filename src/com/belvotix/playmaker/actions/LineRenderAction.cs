/*
 * A PlayMaker action that sets the owner's LineRenderer to run from oriPos to the owner's local
 * position. OnEnter sets the points once and finishes, unless everyFrame is set. In that case
 * OnUpdate repeats the update each frame, so the line follows the owner.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace com.belvotix.playmaker.actions
{
	[ActionCategory ("Apple")]
	public class LineRenderAction : FsmStateAction
	{
		[RequiredField]
		[CheckForComponent (typeof (LineRenderer))]
		public FsmOwnerDefault gameObject;
		[UIHint (UIHint.FsmVector3)]
		[Tooltip ("原点的位置")]
		public FsmVector3 oriPos;
		public bool everyFrame;
		public override void Reset ()
		{
			base.Reset ();

			this.gameObject = null;
			this.oriPos = new FsmVector3 () { UseVariable = false };
			this.everyFrame = false;

		}

		public override void OnEnter ()
		{
			SetPosition ();
			if (!this.everyFrame)
			{
				base.Finish ();
			}
		}

		public override void OnUpdate ()
		{
			SetPosition ();
		}

		public void SetPosition ()
		{
			Debug.Log ("On enter");

			var lineRender = base.Fsm.GetOwnerDefaultTarget (this.gameObject).GetComponent<LineRenderer> ();
			var localPos = base.Fsm.GetOwnerDefaultTarget (this.gameObject).GetComponent<Transform> ().localPosition;
			// Index 0 holds the fixed origin, and index 1 tracks the owner.
			lineRender.SetPosition (0, this.oriPos.Value);
			lineRender.SetPosition (1, localPos);
		}
	}
}
