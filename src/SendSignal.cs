/*
 * Ends a scene by broadcasting a PlayMaker fade event, waiting 0.51 seconds and loading the home
 * scene. SeeYouNextWeek first saves the given completion flag as 1, which LevelImageController
 * reads; DigSeeYouNextWeek sets no flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class SendSignal : MonoBehaviour
{

    void Start()
    {

    }

    public void SeeYouNextWeek(string finishName = "hasFinishXiaRiFalang", string signal = "global/fadeWhite")
    {
        StartCoroutine(SeeYouCor(finishName, signal));
    
	}
    IEnumerator SeeYouCor(string finishName = "hasFinishXiaRiFalang", string signal = "global/fadeWhite") {
        PlayerPrefs.SetInt(finishName, 1);
        PlayMakerFSM.BroadcastEvent(signal);
        // The wait gives the fade time to play before the scene is replaced.
        yield return new WaitForSeconds(0.51f);
        SceneManager.LoadScene("home");
    }

    public void DigSeeYouNextWeek()
    {
        StartCoroutine(DigSeeYouCor());

    }

    IEnumerator DigSeeYouCor()
    {
        PlayMakerFSM.BroadcastEvent("global/fadeWhite");
        yield return new WaitForSeconds(0.51f);
        SceneManager.LoadScene("home");

    }
}
