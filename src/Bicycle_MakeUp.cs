/*
 * Bicycle customization. Each option button cycles one part (head, body, or both wheels together)
 * through its sprite array and wraps back to the first sprite. The chosen indices can be stored in
 * PlayerPrefs, and a Fungus "bought" message then hands control back to the dialogue.
 */
using UnityEngine;

public class Bicycle_MakeUp : MonoBehaviour {

	public Sprite[] head; 
	public Sprite[] body;
	public Sprite[] wheels;
	public GameObject targetHead;
	public GameObject targetBody;
	public GameObject targetWheelsL;
	public GameObject targetWheelsR;

	public int headIndex = 0;
	public int bodyIndex = 0;
	public int wheelsIndex = 0;

	// Use this for initialization
	void Start () {

		// Start shows element 0 of each array regardless of the index fields.
		targetHead.GetComponent<SpriteRenderer>().sprite = head[0];
		targetBody.GetComponent<SpriteRenderer>().sprite = body[0];
		targetWheelsL.GetComponent<SpriteRenderer>().sprite = wheels[0];
		targetWheelsR.GetComponent<SpriteRenderer>().sprite = wheels[0];
	}
	
	public void BicycleOptionsBtnClicked(string option)
	{
		switch (option)
		{
			case "head":
				headIndex++;
				// Wraps past the end; e.g. with 3 heads, successive clicks give 1, 2, 0, 1.
				if (headIndex >= head.Length)
					headIndex = 0;
				targetHead.GetComponent<SpriteRenderer>().sprite = head[headIndex];
				break;

			case "body":
				bodyIndex++;
				if (bodyIndex >= body.Length)
					bodyIndex = 0;
				targetBody.GetComponent<SpriteRenderer>().sprite = body[bodyIndex];
				break;

			case "wheel":
				wheelsIndex++;
				// One index drives both wheel renderers, so left and right always match.
				if (wheelsIndex >= wheels.Length)
					wheelsIndex = 0;
				targetWheelsL.GetComponent<SpriteRenderer>().sprite = wheels[wheelsIndex];
				targetWheelsR.GetComponent<SpriteRenderer>().sprite = wheels[wheelsIndex];
				break;
			default:
				Debug.LogError("出错了！");
				break;
		}
	}

	public void SaveTheBicycle()
	{
		// Only the indices are stored, so they map back to the right sprites only while the arrays
		// keep the same order.
		PlayerPrefs.SetInt("Bicycle_Head", headIndex);
		PlayerPrefs.SetInt("Bicycle_Body", bodyIndex);
		PlayerPrefs.SetInt("Bicycle_Wheels", wheelsIndex);
	}

	public void BackToDialogue()
	{
		Fungus.Flowchart.BroadcastFungusMessage("bought");
	}
}
