/*
 * Opens the fight, talk, repair and popup panels in response to EventManager events. Awake links
 * itself into FightController. Start then registers for HIT_MONSTER, TALK_NPC and INFO_POPUP and
 * hides the fight and talk panels.
 */
using UnityEngine;
namespace DXC{
public class UIController : MonoBehaviour, IListener
{
    public GameObject fightGo;
    public GameObject playerGo;
    public GameObject failGo;
    public GameObject talkGo;
    public GameObject repairSwordGo;
    public GameObject infoPopGo;

    private DXCPlayerData playerData;

    void Awake() {
        playerData = playerGo.GetComponent<DXCPlayerData>();
        fightGo.GetComponent<FightController>().father = this;
        PlayerPrefs.SetFloat ("fmod_Global", 2);
    }

    void Start()
    {
        EventManager.Instance.AddListener(EVENT_TYPE.HIT_MONSTER, this);
        EventManager.Instance.AddListener(EVENT_TYPE.TALK_NPC, this);
        EventManager.Instance.AddListener(EVENT_TYPE.INFO_POPUP, this);
        fightGo.SetActive(false);
        talkGo.SetActive(false);
    }

    /// <summary>
    /// Each event type carries its own parameter type, which this switch casts to directly.
    /// </summary>
    public void OnEvent(EVENT_TYPE eventType, Component sender, Object param = null)
    {
        
        switch (eventType)
        {
            case EVENT_TYPE.HIT_MONSTER:
                OpenFight((EnemyBase)param);
                break;
            case EVENT_TYPE.TALK_NPC:
                TalkNPC((PassNPC)param);
                break;
            case EVENT_TYPE.INFO_POPUP:
                InfoPopUp((PassString)param);
                break;
            
            default:
                break;
        }
    }

    void InfoPopUp(PassString inPass){
        // Each popup is a fresh copy of the template; parenting with worldPositionStays false
        // keeps its layout relative to this object.
        var go = Instantiate(infoPopGo);
        go.transform.SetParent(transform, false);
        go.GetComponent<InfopopUI>().Init(inPass.passStr);
        go.SetActive(true);
    }

    void TalkNPC(PassNPC inPara){
        // The "repairSword" string opens the repair panel instead of the talk panel.
        if(inPara.passStr == "repairSword"){
            repairSwordGo.SetActive(true);
            return;
        }
        talkGo.SetActive(true);
        talkGo.GetComponent<TalkNPCUI>().Init(inPara);
    }

    void OpenFight(EnemyBase inEnemy){
        // Activating first lets the panel's Awake and OnEnable run before Init receives the enemy.
        fightGo.SetActive(true);
        fightGo.GetComponent<FightController>().Init(inEnemy);
    }

    

    

}
}
