/*
 * Per-junction data that the player reads on arrival: which of the four directions are open, and
 * whether the junction is a front or back gate point.
 */
using UnityEngine;

public class Bicycle_Branches : MonoBehaviour {

	public bool up;
	public bool down;
	public bool left;
	public bool right;
	public bool instantRoad = false;
	public bool outGate = false;

	public Bicycle_PlayerCtrl playerCtrl;

}
