/*
 * Drives the player across a grid of road junctions. A direction button sets a heading and speed
 * and spends one step from the shared Bicycle_DataUI; Update then moves along that heading. Each
 * branch trigger stops the player and enables only the buttons that junction allows. At gate
 * junctions the notBefore flags turn up or down presses into Fungus dialogue messages instead of
 * moves.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bicycle_PlayerCtrl : MonoBehaviour {

	public float defaultSpeed = 0.5f;
	public int day = 0;
	public float speed;
	public Bicycle.PlayerCurrentDirection currentDirection = Bicycle.PlayerCurrentDirection.left;
	public Bicycle.PlayerCurrentDirection nextDirection = Bicycle.PlayerCurrentDirection.left;

	public bool notBeforeXiaoQuGate = true;
	public bool notBeforeXiaoQuOutGate = true;

	public GameObject theGate;
	public GameObject outGate;
	public GameObject innerGate;
	public Button btn_Up;
	public Button btn_Down;
	public Button btn_Left;
	public Button btn_Right;
	public Fungus.Flowchart flowchart;
	public Image testCollider;
	public Bicycle_DataUI uiCanvas;
	void Start () {

		// Up and down start disabled; left and right keep their inspector state until the first
		// junction.
		btn_Up.interactable = false;
		btn_Down.interactable = false;
	}

	void Update () {

		// Mirrors the UI counters into the flowchart every frame so that Fungus conditions see the
		// current values.
		flowchart.SetIntegerVariable("currentCoins", uiCanvas.currentCoins);
		flowchart.SetIntegerVariable("targetCoins", uiCanvas.targetConis);
		flowchart.SetIntegerVariable("stepsLeft", uiCanvas.stepsLeft);

		switch (currentDirection)
		{

			case Bicycle.PlayerCurrentDirection.up:

				transform.position += Vector3.up * Time.deltaTime * speed;
				break;

			case Bicycle.PlayerCurrentDirection.down:

				transform.position += Vector3.down * Time.deltaTime * speed;
				break;

			case Bicycle.PlayerCurrentDirection.left:

				transform.position += Vector3.left * Time.deltaTime * speed;
				break;

			case Bicycle.PlayerCurrentDirection.right:

				transform.position += Vector3.right * Time.deltaTime * speed;
				break;
		}
	}

	private void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.tag == "Bicycle_Branch")
		{
			speed = 0;
			// Snapping to the junction's position removes the overshoot from the last frame's
			// movement, which keeps later moves on the road line.
			transform.position = collider.transform.position;

			// At the front gate, up is enabled even if the branch forbids it; with
			// notBeforeXiaoQuGate false, pressing up brings up the guard dialogue instead of
			// moving.
			if (collider.GetComponent<Bicycle_Branches>().instantRoad)
			{
				notBeforeXiaoQuGate = false;
				btn_Up.interactable = true;
				Debug.Log("到达某小区门口！");
			}
			else
			{
				btn_Up.interactable = collider.GetComponent<Bicycle_Branches>().up;
			}

			if (collider.GetComponent<Bicycle_Branches>().outGate)
			{
				notBeforeXiaoQuOutGate = false;
				btn_Down.interactable = true;
				Debug.Log("到达某小区后门！");
			}
			else
			{
				btn_Down.interactable = collider.GetComponent<Bicycle_Branches>().down;
			}

			btn_Left.interactable = collider.GetComponent<Bicycle_Branches>().left;
			btn_Right.interactable = collider.GetComponent<Bicycle_Branches>().right;


		}

		// Picking up the card sets the Fungus flag HasCard and hides the card, so it triggers only
		// once.
		if (collider.tag == "Bicycle_XiaoQuCard")
		{
			flowchart.SetBooleanVariable("HasCard", true);
			collider.gameObject.SetActive(false);
		}

		// The else branch runs for every non-school trigger, including branches and cards. So if
		// stepsLeft is exactly 0 on entering one, e.g. after spending the last step to reach a
		// junction, TimesUp fires there.
		if (collider.tag == "Bicycle_School")
		{
			speed = 0;
			transform.position = collider.transform.position;
			Debug.Log("到达学校门口！");
			Fungus.Flowchart.BroadcastFungusMessage("school_Attached");
		}
		else
		{
			if (uiCanvas.stepsLeft == 0)
			{
				speed = 0;
				TimesUp();
			}
		}
	}

	private void OnTriggerStay2D(Collider2D collision)
	{
		// testCollider turns red while any trigger overlaps and green on exit, acting as an
		// on-screen overlap indicator.
		testCollider.color = Color.red;
	}

	private void OnTriggerExit2D(Collider2D collision)
	{
		testCollider.color = Color.green;

		if (collision.tag == "Bicycle_Branch")
		{
			if (collision.GetComponent<Bicycle_Branches>().instantRoad)
			{
				notBeforeXiaoQuGate = true;
				Debug.Log("离开某小区门口！");
				// Returning here skips the back-gate check, so a branch with both flags set only
				// resets the front-gate flag on exit.
				return;
			}

			if (collision.GetComponent<Bicycle_Branches>().outGate)
			{
				notBeforeXiaoQuOutGate = true;
				Debug.Log("离开某小区后门！");
			}
		}
	}

	/// <summary>
	/// An accepted move spends one step, then sets heading and speed. A blocked gate press spends
	/// nothing and only broadcasts a dialogue message.
	/// </summary>
	public void MoveBtnClicked(string direction)
	{
		switch (direction)
		{
			case "up":
				if (notBeforeXiaoQuGate)
				{
					uiCanvas.stepsLeft--;
					currentDirection = Bicycle.PlayerCurrentDirection.up;
					speed = defaultSpeed;
				}
				else
				{
					Fungus.Flowchart.BroadcastFungusMessage("dialogue_Guard");
				}
				break;

			case "down":
				if (notBeforeXiaoQuOutGate)
				{
					uiCanvas.stepsLeft--;
					currentDirection = Bicycle.PlayerCurrentDirection.down;
					speed = defaultSpeed;
				}
				else
				{
					Fungus.Flowchart.BroadcastFungusMessage("dialogue_OutGate");
				}

				break;

			case "left":
				uiCanvas.stepsLeft--;
				currentDirection = Bicycle.PlayerCurrentDirection.left;
				speed = defaultSpeed;
				break;

			case "right":
				uiCanvas.stepsLeft--;
				currentDirection = Bicycle.PlayerCurrentDirection.right;
				speed = defaultSpeed;
				break;

			default:
				Debug.LogError("directionBlockedDown");
				break;
		}

		// All four buttons are disabled after any press, blocked gate presses included, so input
		// stays locked until the next junction or RestDirectionsOptions.
		btn_Up.interactable = false;
		btn_Down.interactable = false;
		btn_Left.interactable = false;
		btn_Right.interactable = false;
	}

	/// <summary>
	/// Re-enables the buttons from the flags of the front (theGate) or back (outGate) junction, for
	/// resuming at a gate after input was locked.
	/// </summary>
	public void RestDirectionsOptions(bool frontDoor)
	{
		if (frontDoor)
		{
			btn_Up.interactable = theGate.GetComponent<Bicycle_Branches>().up;
			btn_Down.interactable = theGate.GetComponent<Bicycle_Branches>().down;
			btn_Left.interactable = theGate.GetComponent<Bicycle_Branches>().left;
			btn_Right.interactable = theGate.GetComponent<Bicycle_Branches>().right;
		}
		else
		{
			btn_Up.interactable = outGate.GetComponent<Bicycle_Branches>().up;
			btn_Down.interactable = outGate.GetComponent<Bicycle_Branches>().down;
			btn_Left.interactable = outGate.GetComponent<Bicycle_Branches>().left;
			btn_Right.interactable = outGate.GetComponent<Bicycle_Branches>().right;
		}
	}

	void TimesUp()
	{
		Fungus.Flowchart.BroadcastFungusMessage("TimesUp");
	}

	/// <summary>
	/// Restores the full step budget and clears the collected coins.
	/// </summary>
	public void ResetStepsLeft()
	{
		uiCanvas.stepsLeft = uiCanvas.totalSteps;
		uiCanvas.currentCoins = 0;
	}
	/// <summary>
	/// The instant flag decides how the next arrival at the front gate is handled. The blocked
	/// state is cleared so that up moves normally, and innerGate is hidden.
	/// </summary>
	public void SetGateInstantRoad(bool instant)
	{
		theGate.GetComponent<Bicycle_Branches>().instantRoad = instant;
		notBeforeXiaoQuGate = true;
		innerGate.SetActive(false);

	}

	public void SetOutGateInvisible(bool instant)
	{
		outGate.GetComponent<Bicycle_Branches>().outGate = instant;
		outGate.GetComponent<Bicycle_Branches>().down = instant;
		notBeforeXiaoQuOutGate = true;
	}

	/// <summary>
	/// Only computes nextDirection as a 90-degree turn from currentDirection; e.g. left clockwise
	/// gives up. Movement and currentDirection are left unchanged.
	/// </summary>
	public void ChangeDirect(bool clockwise)
	{
		if (clockwise)
		{
			switch (currentDirection)
			{
				case Bicycle.PlayerCurrentDirection.up:
					nextDirection = Bicycle.PlayerCurrentDirection.right;
					break;

				case Bicycle.PlayerCurrentDirection.down:
					nextDirection = Bicycle.PlayerCurrentDirection.left;
					break;

				case Bicycle.PlayerCurrentDirection.left:
					nextDirection = Bicycle.PlayerCurrentDirection.up;
					break;

				case Bicycle.PlayerCurrentDirection.right:
					nextDirection = Bicycle.PlayerCurrentDirection.down;
					break;
			}
		}
		else
		{
			switch (currentDirection)
			{
				case Bicycle.PlayerCurrentDirection.up:
					nextDirection = Bicycle.PlayerCurrentDirection.left;
					break;

				case Bicycle.PlayerCurrentDirection.down:
					nextDirection = Bicycle.PlayerCurrentDirection.right;
					break;

				case Bicycle.PlayerCurrentDirection.left:
					nextDirection = Bicycle.PlayerCurrentDirection.down;
					break;

				case Bicycle.PlayerCurrentDirection.right:
					nextDirection = Bicycle.PlayerCurrentDirection.up;
					break;
			}
		}
	}
}
