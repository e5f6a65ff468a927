using UnityEngine;
using UnityEngine.UI;

public class Bicycle_PolyBtns : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Clicks register only where the image alpha is at least 0.1, which gives non-rectangular
		// buttons; the sprite texture must be readable.
		gameObject.GetComponent<Image>().alphaHitTestMinimumThreshold = 0.1f;
	}
}
