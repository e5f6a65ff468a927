/*
 * Scrolls the object rightward at a constant rate and wraps x back to 0 after 1080 units, so the
 * background loops; e.g. speed 3 restarts every 360 s.
 */
using UnityEngine;

public class Bicycle_ChaseBG : MonoBehaviour {

	public float speed = 3;

	void Update () {

		float loop = Mathf.Repeat(speed * Time.time, 1080);

		transform.localPosition = Vector3.right * loop;
	}
}
