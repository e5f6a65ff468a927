/*
 * Shows the application version, after a fixed label, in this object's Text at startup.
 */
using UnityEngine;
using UnityEngine.UI;

public class Globe_GetVersion : MonoBehaviour {

	// Use this for initialization
	void Start () {
        gameObject.GetComponent<Text>().text = string.Format("当前版本：{0}", Application.version);
    }
}
