/*
 * Moves the rider steadily to the right each frame. Speed eases back down to a selected floor
 * after a boost. SetBoyAnim swaps both the animator controller and the mask between two looks.
 */
using UnityEngine;

public class Bicycle_BoyStaticMove : MonoBehaviour {

	public float speed = 0.7f;
	public float selectedSpeed;

	#region 2D Animation Controller

	public Animator animator;
	public RuntimeAnimatorController boyAnim;
	public RuntimeAnimatorController manAnim;
	#endregion

	public GameObject mask;

	void Update () {

		// Speed drops by 1 per second until it reaches selectedSpeed; e.g. a boost from 1 to 1.7
		// with floor 1 decays back in about 0.7 s.
		if (speed > selectedSpeed)
			speed -= Time.deltaTime;

		transform.localPosition += Vector3.right * speed * Time.deltaTime;
	}

	public void Accelary()
	{
		speed += 0.7f;
	}

	public void SetSpeed(float speed)
	{
		this.speed = speed;
		// The floor is set to 1 whatever speed is passed, so any higher speed decays back toward
		// 1.
		selectedSpeed = 1;
	}

	public void SetBoyAnim(bool isBoy)
	{
		if (isBoy)
		{
			animator.runtimeAnimatorController = boyAnim;
			mask.SetActive(true);
		}
		else
		{
			animator.runtimeAnimatorController = manAnim;
			mask.SetActive(false);
		}
	}

}
