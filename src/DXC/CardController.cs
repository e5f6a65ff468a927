/*
 * Shows the player's obtained swords as clickable cards, lets the player toggle which ones join an
 * attack, totals their bonus and spends their endurance. Awake records each card's starting
 * position. OnEnable rebuilds the cards from swordList entries marked isGet and clears the
 * selection. ChooseWeapon toggles a card and slides it, AddAttack and SubDurance read the
 * selection, and OnDisable puts the cards back. Card i, hasGetWeapon[i] and
 * chooseThisWeaponList[i] are kept in step by index.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using FMODUnity;

namespace DXC{
public class CardController : MonoBehaviour
{
    /// <summary>
    /// Needs at least as many cards as obtained swords, since OnEnable fills card i from the i-th
    /// obtained sword.
    /// </summary>
    public List<GameObject> weaponGoList;
    [Header("Data")]
    List<SwordData> hasGetWeapon;
    public List<bool> chooseThisWeaponList;
    /// <summary>
    /// World positions captured once in Awake; OnDisable uses them to undo any raise left by
    /// ChooseWeapon.
    /// </summary>
    public List<Vector3> originPosList;
    DXCPlayerData playerData;
    public FightController father;
    public StudioEventEmitter cardClickSound;
    /// <summary>
    /// Reset to true on every enable; while it is false, ChooseWeapon ignores clicks.
    /// </summary>
    public bool CanOperate;
    void Awake()
    {
        playerData = GameObject.FindWithTag("Player").GetComponent<DXCPlayerData>();
        weaponGoList.ForEach(x => {
            x.gameObject.SetActive(false);
        });
        for (int i = 0; i < weaponGoList.Count; i++)
        {
            originPosList.Add(weaponGoList[i].transform.position);
        }
        
    }
    private void OnEnable() {
        
        CanOperate = true;
        hasGetWeapon = playerData.swordList.FindAll(x=>x.isGet);
        print(string.Format("@@@@ the value has weapon num is : {0} ",hasGetWeapon.Count));
        weaponGoList.ForEach(x => {
            x.gameObject.SetActive(false);
        });
        for (int i = 0; i < hasGetWeapon.Count; i++)
        {
            InitWeapon(weaponGoList[i], hasGetWeapon[i]);
        }
        // A fresh all-false selection sized to the card count, not the sword count, so slots for
        // hidden cards stay false in AddAttack and SubDurance.
        chooseThisWeaponList = new List<bool>(new bool[weaponGoList.Count]);
    }
    void OnDisable() {
        
        for (int i = 0; i < weaponGoList.Count; i++)
        {
            weaponGoList[i].transform.position= originPosList[i];
        }
        
    }

    void Start()
    {
        
    }


    public void InitWeapon(GameObject inWeaponGo, SwordData swordData){
        inWeaponGo.SetActive(true);
        inWeaponGo.transform.Find("enduranceText").GetComponent<Text>().text = "耐久" 
                                + swordData.currentEndurance.ToString() + "/" 
                                + swordData.maxEndurance.ToString();

        inWeaponGo.transform.Find("swordNameText").GetComponent<Text>().text = swordData.itemName;
        inWeaponGo.transform.Find("swordDesc").GetComponent<Text>().text = swordData.swordDesc;
        inWeaponGo.transform.Find("addAttackText").GetComponent<Text>().text = "攻击+"+swordData.addAttack.ToString();
        
        var btn = inWeaponGo.GetComponent<Button>();
        btn.interactable = false;
        // Clears listeners from an earlier enable so that one click calls ChooseWeapon only once.
        btn.onClick.RemoveAllListeners();

        // A sword at zero endurance still shows its card, but the card stays non-interactive.
        if(swordData.currentEndurance > 0){
            btn.interactable = true;
            btn.onClick.AddListener(()=>ChooseWeapon(weaponGoList.IndexOf(inWeaponGo)));
        }
    }

    /// <summary>
    /// Sums addAttack over the selected cards; for example, two selected swords with +3 and +2 give
    /// 5, and no selection gives 0.
    /// </summary>
    public int AddAttack(){
        int num = 0;
        for (int i = 0; i < chooseThisWeaponList.Count; i++)
        {
            if(chooseThisWeaponList[i]){
                num +=hasGetWeapon[i].addAttack;
            }
        }
        return num;
    }

    /// <summary>
    /// Selecting raises the card 60 local units and deselecting lowers it by 60, so two clicks
    /// bring it back to where it started.
    /// </summary>
    public void ChooseWeapon(int index){
        if(!CanOperate){
            return;
        }
        cardClickSound.Play();
        if(!chooseThisWeaponList[index]){
            chooseThisWeaponList[index] = true;
            father.AddAttack = father.AddAttack;
            weaponGoList[index].transform.DOLocalMoveY(60, 0.4f).SetRelative();
        }else{
            chooseThisWeaponList[index] = false;
            father.AddAttack = father.AddAttack;
            weaponGoList[index].transform.DOLocalMoveY(-60, 0.4f).SetRelative();
        }
    }


    public void UpdateWeaponDurance(){
        hasGetWeapon = playerData.swordList.FindAll(x=>x.isGet);
        for (int i = 0; i < hasGetWeapon.Count; i++)
        {
            var weapon = hasGetWeapon[i];
        }
    }

    public void SubDurance(){
        for (int i = 0; i < chooseThisWeaponList.Count; i++)
        {
            // 是神之剑时, 特殊处理
            if(chooseThisWeaponList[i]){
                
                SwordData tmpWeapon = hasGetWeapon[i];
                var index = playerData.swordList.FindIndex(x=>x.itemName==tmpWeapon.itemName);
                print("weapon index");
                
                // Each selected sword spends one endurance per call, found in swordList by
                // itemName.
                playerData.swordList[index].currentEndurance-=1;
                // At zero, ChooseWeapon deselects and lowers the card, which only happens while
                // CanOperate is true; the button is disabled either way.
                if(playerData.swordList[index].currentEndurance == 0){
                    ChooseWeapon(i);
                    weaponGoList[i].GetComponent<Button>().interactable = false;
                }

                weaponGoList[i].transform.Find("enduranceText").GetComponent<Text>().text = "耐久" 
                            + playerData.swordList[index].currentEndurance.ToString() + "/" 
                            + playerData.swordList[index].maxEndurance.ToString();
                if(tmpWeapon.itemName == "神之剑"){
                    // The attack bonus drops by one per use and stops at 0, for example 12, then
                    // 11, then 10.
                    playerData.swordList[index].addAttack = playerData.swordList[index].addAttack<=0? 0 :playerData.swordList[index].addAttack-1;
                    weaponGoList[i].transform.Find("addAttackText").GetComponent<Text>().text = "攻击+"+playerData.swordList[index].addAttack.ToString();
                    father.AddAttack = father.AddAttack;
                }
            }
        }
    }

    
}
}
