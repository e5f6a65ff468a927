/*
 * Plays the story scene after a boss dies. It stores bossIndex, shows an age caption, then
 * switches to the matching cut-scene object and starts a Dialogue System conversation.
 * OnConversationEnd hides every cut scene, and after the scene for index 8 it marks the mode
 * finished and loads the home scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
namespace DXC{
public class CutSceneCtrl : MonoBehaviour
{
    public List<GameObject> cutSceneGoList;
    public GameObject ageGo;
    public int tmpInt;
    // Start is called before the first frame update
    void Start()
    {
        cutSceneGoList.ForEach(x => {
            x.SetActive(false);
        });
        
    }


    public void StartCutScene(int bossIndex){
        StartCoroutine(CutSceneCor(bossIndex));
    }

    IEnumerator CutSceneCor(int bossIndex)
    {
        this.tmpInt = bossIndex;
        // bossIndex is written to "dxcEmo" for the cut scene and cleared to 0 when the
        // conversation ends.
        PlayerPrefs.SetFloat ("dxcEmo", bossIndex);
        yield return new WaitForSeconds(1.5f);
        
        ageGo.GetComponentInChildren<Text>().text = BuildAgeString(bossIndex);
        ageGo.SetActive(true);
        yield return new WaitForSeconds(2f);
        // bossIndex is 1-based: index 1 opens the first cut scene and starts conversation "age12".
        cutSceneGoList[bossIndex-1].SetActive(true);
        ageGo.SetActive(false);
        PixelCrushers.DialogueSystem.DialogueManager.StartConversation("age"+((bossIndex-1)*2+12).ToString());

    }

    public void OnConversationEnd(Transform actor){
        print("catch conversationEnd");
        PlayerPrefs.SetFloat ("dxcEmo", 0);
        cutSceneGoList.ForEach(x => {
            x.SetActive(false);
        });
        if(tmpInt == 8){
            StartCoroutine(WaitAndGoHome());
        }
    }

    IEnumerator WaitAndGoHome()
    {
        PlayerPrefs.SetInt("DXC_hasFinished", 1);
        PlayMakerFSM.BroadcastEvent("global/fadeWhite");
        yield return new WaitForSeconds(0.51f);
        SceneManager.LoadScene("home");
    }

    /// <summary>
    /// bossIndex 3 gives ages 16 and 22; the boy's age also names the conversation.
    /// </summary>
    public string BuildAgeString(int bossIndex){
        int boyAge = (bossIndex-1)*2+12;
        int girlAge =(bossIndex-1)*2+18;
        return "我" + boyAge.ToString() + "岁, 她" + girlAge.ToString() +"岁。";
    }


}
}
