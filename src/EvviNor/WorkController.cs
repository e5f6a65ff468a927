/*
 * Runs a scripted story as numbered steps, each showing a panel with a DOTween fade or starting a
 * Dialogue System conversation. Steps are chained through fade callbacks, a timed wait, a button,
 * or the ID of the conversation that just ended. currentIndex tracks the step. PlayerPrefs flags
 * let the story resume at step 4 after the card gameplay scene returns, and a successful or failed
 * result picks which branch follows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace EvviNor{
public class WorkController : MonoBehaviour
{
    public GameObject flow1_dateGo;
    public GameObject flow1_descGo;

    public GameObject flow2_talkGo;
    public GameObject flow5Go;
    public GameObject flow6Go;
    public GameObject flow7Go;
    public GameObject flow8Go;
    public GameObject flow9Go;
    public GameObject flow10Go;
    public GameObject flow11Go;
    /// <summary>
    /// Collected in Awake only so that Start can hide every panel at once.
    /// </summary>
    public List<GameObject> goList;

    public int currentIndex = 0;
    [Header("tmp")]
    GameObject enterCardsButtonGo;
    /// <summary>
    /// True only when CK_IS_GET_ALL_CARD was 1; any other nonzero value means failure. Step 5 uses
    /// it to pick the branch.
    /// </summary>
    bool isSuccess = false;


    void Awake()
    {
        goList = new List<GameObject>();
        goList.Add(flow1_dateGo);
        goList.Add(flow1_descGo);
        goList.Add(flow2_talkGo);
        goList.Add(flow5Go);
        goList.Add(flow6Go);
        goList.Add(flow7Go);
        goList.Add(flow8Go);
        goList.Add(flow9Go);
        goList.Add(flow10Go);
        goList.Add(flow11Go);
    }
    void Start()
    {
        PlayerPrefs.SetFloat (Config.FMOD_GLOBAL_MUSIC, 3);
        goList.ForEach (x => {
            x.SetActive (false);
        }
);
        var enteredCards = PlayerPrefs.GetInt(Config.CK_IS_ENTER_CHOU_KA);
        var isGetAllCard = PlayerPrefs.GetInt(Config.CK_IS_GET_ALL_CARD);
        
        var myEvents = GameObject.FindWithTag("DialogueSystem").GetComponent<PixelCrushers.DialogueSystem.DialogueSystemEvents>();
        // Clearing first removes any listeners already on that event before this scene's handler
        // is added.
        myEvents.conversationEvents.onConversationEnd.RemoveAllListeners();
        myEvents.conversationEvents.onConversationEnd.AddListener(_ => OnConversionEnd());

        print(string.Format("@@@@ the value tmpInt is : {0} ",enteredCards));
        print(string.Format("@@@@ the value isGetAllCard is : {0} ",isGetAllCard));
        // For example, flags 1 and 2 mean the player came back from gameplay without success, so
        // the story resumes at step 4 with isSuccess false; a result flag of 0 replays from step
        // 0.
        if(enteredCards == 1 && isGetAllCard != 0){
            if (isGetAllCard == 1)
            {
                isSuccess = true;
            }else{
                isSuccess = false;
            }
            currentIndex = 4;
            StartWorkFlow(4);
            // Both flags are cleared so the next load of this scene starts from the beginning.
            PlayerPrefs.SetInt(Config.CK_IS_ENTER_CHOU_KA, 0);
            PlayerPrefs.SetInt(Config.CK_IS_GET_ALL_CARD, 0);
            return;
        }

        PlayerPrefs.SetFloat ("ckEmo", 0);
        StartWorkFlow(0);
    }

    /// <summary>
    /// Only indices 0, 1, 4, 5, 7 and 9 do anything; other values return without effect.
    /// </summary>
    void StartWorkFlow(int inIndex=0){
        PlayerPrefs.SetFloat ("ckEmo", 0);
        if(inIndex == 0){
            StartFlow1();
            return;
        }
        if(inIndex == 1){
            StartFlow2();
        }
        if(inIndex == 4){
            flow5Go.SetActive(true);
            flow5Go.GetComponentInChildren<Button>().onClick.AddListener(()=>EnterFlow5());
        }

        // Sets ckEmo to 2, then to 3 on success, before fading the step 6 panel into the success
        // or failure conversation.
        if(inIndex == 5){
            PlayerPrefs.SetFloat ("ckEmo", 2);
            if(isSuccess){
                PlayerPrefs.SetFloat ("ckEmo", 3);
                GetFadeInOutSequece(flow6Go,StartFlow7);
            }else{
                GetFadeInOutSequece(flow6Go,StartFlow11);
            }
            
        }

        if(inIndex == 7){
            GetFadeInOutSequece(flow8Go,StartFlow9);
        }
        if(inIndex == 9){
            flow10Go.SetActive(true);
            PixelCrushers.DialogueSystem.DialogueManager.StartConversation("CK_end");
        }
        
    }
    void StartFlow1(){
        GetFadeInOutSequece(flow1_dateGo,PartFlow1Part2);
    }
    void StartFlow7(){
        currentIndex = 6;
        flow7Go.SetActive(true);
        PixelCrushers.DialogueSystem.DialogueManager.StartConversation("CK_nanzhu_talk");
    }
    void StartFlow11(){
        currentIndex = 10;
        flow11Go.SetActive(true);
        PixelCrushers.DialogueSystem.DialogueManager.StartConversation("CK_nanzhu_talk_fail");
    }
    void StartFlow9(){
        currentIndex = 8;
        flow9Go.SetActive(true);
        PixelCrushers.DialogueSystem.DialogueManager.StartConversation("CK_nvzhu_talk");
    }
    void StartFlow2(){
        enterCardsButtonGo = flow2_talkGo.GetComponentInChildren<Button>().gameObject;
        enterCardsButtonGo.SetActive(false);
        flow2_talkGo.SetActive(true);
        PixelCrushers.DialogueSystem.DialogueManager.StartConversation("CK_leave");
    }


    /// <summary>
    /// Branches on the Dialogue System's LastConversationID: 9 reveals the gameplay button, 10 goes
    /// to step 7, 11 goes to step 9, and 12 or 14 fade home, with 12 also setting HAS_FINISH_CK.
    /// </summary>
    public void OnConversionEnd(){
        print("i have catch conversation end");
        var conversationId = PixelCrushers.DialogueSystem.DialogueManager.LastConversationID;
        print(string.Format("@@@@ the value short name is : {0} ",conversationId));


        // Requires StartFlow2 to have run first, because enterCardsButtonGo is only set there.
        if(conversationId == 9){
            enterCardsButtonGo.SetActive(true);
            enterCardsButtonGo.GetComponent<Button>().onClick.AddListener(()=>EnterGameplay1());
            return;
        }
        if(conversationId == 10){
            currentIndex = 7;
            StartWorkFlow(7);
            return;
        }
        if(conversationId == 11){
            currentIndex = 9;
            StartWorkFlow(9);
            return;
        }
        if(conversationId == 12  || conversationId == 14){
            if(conversationId == 12){
                PlayerPrefs.SetInt(Config.HAS_FINISH_CK, 1);
            }
            StartCoroutine(WaitAndGoHome());
        }
        
        
    }

    IEnumerator WaitAndGoHome()
    {
        PlayMakerFSM.BroadcastEvent("global/fadeWhite");
        yield return new WaitForSeconds(0.51f);
        SceneManager.LoadScene("home");
    }


    void PartFlow1Part2(){
        GetFadeInOutSequece(flow1_descGo,WaitAndNext);
    }

    public void WaitAndNext(){
        StartCoroutine(WaitAndNextCor());

    }
    /// <summary>
    /// With currentIndex 0 after the intro fades, the wait ends by running step 1.
    /// </summary>
    IEnumerator WaitAndNextCor()
    {
        yield return new WaitForSeconds(2f);
        currentIndex +=1;
        StartWorkFlow(currentIndex);

    }
    /// <summary>
    /// Text alpha starts at 0, and the sequence fades in over 1.5 s, holds for 1.5 s and fades out
    /// over 1 s. The scale and rise are inserted at time 0 and last for the Duration read after
    /// those three fades are appended. On completion the panel is hidden and the continuation runs.
    /// </summary>
    void GetFadeInOutSequece(GameObject inGo, System.Action inAction){
        inGo.SetActive(true);
        var text = inGo.GetComponentInChildren<Text>();
        text.color = new Color(1f,1f,1f,0f);
        Sequence tsTimeLineSeq = DOTween.Sequence();

        tsTimeLineSeq.Append(text.DOFade(1f,1.5f))
                  .Append(text.DOFade(1f,1.5f))
                  .Append(text.DOFade(0f,1f))
                  .Insert(0,text.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), tsTimeLineSeq.Duration(true)))
                  .Insert(0,text.transform.DOLocalMoveY(text.transform.localPosition.y+50, tsTimeLineSeq.Duration(true)))
                  .OnComplete(()=> {
                      inGo.SetActive(false);
                      inAction();
                      });
     
    }


    /// <summary>
    /// The flag tells Start to resume at step 4 when this scene loads again; scene 9 is loaded by
    /// build index.
    /// </summary>
    public void EnterGameplay1(){
        PlayerPrefs.SetInt(Config.CK_IS_ENTER_CHOU_KA, 1);
        PlayMakerFSM.BroadcastEvent("global/enterScene");
        SceneManager.LoadScene(9);
    }
    public void EnterFlow5(){
        currentIndex = 5;
        StartWorkFlow(5);
    }
}
}
