/*
 * Polls a PlayerPrefs flag every frame; when it is 1, sends the enter-scene event and clears the
 * flag, so the event fires once per set.
 */
using UnityEngine;

public class Globe_Fading : MonoBehaviour {

    public PlayMakerFSM fsm;

    void Update()
    {
        if (PlayerPrefs.GetInt("_Globe_FadingBlack") == 1)
        {
            fsm.SendEvent("global/enterScene");
            PlayerPrefs.SetInt("_Globe_FadingBlack", 0);
        }
    }
}
