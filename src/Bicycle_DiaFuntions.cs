/*
 * Lets UI events or other callers forward a named event to the assigned PlayMaker FSM.
 */
using UnityEngine;

public class Bicycle_DiaFuntions : MonoBehaviour {

	public PlayMakerFSM fsm;

	public void BrodcastPMEvent(string name)
	{
		fsm.SendEvent(name);
	}
}
