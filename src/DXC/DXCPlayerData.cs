/*
 * Holds the player's HP, gold, attack and sword list, and announces each change through
 * EventManager so that UI listeners can update. It listens for GET_ITEM and applies the item by
 * name: a sword name marks that sword obtained, "hpBottle" raises HP and "gold" raises gold.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DXC{
public class DXCPlayerData : MonoBehaviour, IListener
{

    public int HP{
        get{
            return currentHp;
        }
        set{
            // Only the upper bound is enforced: with maxHp 10, setting 13 stores 10, while lower
            // values are stored as given.
            this.currentHp = value>maxHp? maxHp:value;
            PassString passData = new PassString(this.currentHp.ToString()+"/"+this.maxHp.ToString());
            EventManager.Instance.PostNotification(EVENT_TYPE.PLAYER_HP_CHANGE, this, passData);
        }
    }

    public int GOLD{
        get{
            return gold;
        }
        set{
            var oldGold = gold;
            gold = value;
            PassString passData = new PassString(gold.ToString());
            EventManager.Instance.PostNotification(EVENT_TYPE.PLAYER_GOLD_CHANGE, this, passData);
            // Only gains post a popup: going from 5 to 12 shows 7 gained, while spending at an NPC
            // posts just the gold change.
            if(gold>oldGold){
                PassString passData2 = new PassString("获得 "+ (gold - oldGold).ToString() +"金币");
                EventManager.Instance.PostNotification(EVENT_TYPE.INFO_POPUP, this, passData2);
            }
        }
    }
    public int ATTACK{
        get{
            return attack;
        }
        set{
            attack = value;
            PassString passData = new PassString(attack.ToString());
            EventManager.Instance.PostNotification(EVENT_TYPE.PLAYER_ATTACK_CHANGE, this, passData);
        }
    }
    public int maxHp = 10;
    public int currentHp;
    public int attack = 3;
    public int gold;
    public List<SwordData> swordList;

    void Awake() {
        
        // Each sword is built from a name, attack bonus, current and max endurance, an obtained
        // flag and a description; all of them start unobtained.
        swordList = new List<SwordData>(){
            new SwordData("普通的剑", 3, 4,4,false,"普普通通的剑"),
            new SwordData("炎之剑", 6, 2,2,false, "附着了火焰的剑，所以很容易坏。"),
            new SwordData("耐久剑", 2, 7,7,false,"非常好用，不易损坏，居家旅行必备。"),
            new SwordData("神之剑", 12, 3,3,false,"不是凡人能用的剑，每使用一次攻击-1"),
        };
    }

    void Start()
    {
        // Assigning through the setters posts the starting HP and attack, so listeners receive the
        // initial values.
        HP = maxHp;
        ATTACK = attack;
        EventManager.Instance.AddListener(EVENT_TYPE.GET_ITEM, this);
        
    }

    public void OnEvent(EVENT_TYPE eventType, Component sender, Object param = null)
    {
        
        if(eventType == EVENT_TYPE.GET_ITEM){
            CheckItem((GetItemPara)param);
        }
    }

    public void CheckItem(GetItemPara inPara){
        var tmp = swordList.Find(x=>x.itemName==inPara.itemName);
        print(string.Format("@@@@ the value short name is : {0} ",inPara.itemName));
        print(string.Format("@@@@ the value short name is : {0} ",swordList.Count));
        if(!object.Equals(tmp,null)){
            print("get sword");
            print(inPara.itemName);
            var index = swordList.FindIndex(x=>x.itemName==inPara.itemName);
            swordList[index].isGet = true;
            print(string.Format("@@@@ the value short name is : {0} ",swordList.FindAll(x=>x.isGet).Count));
        }

        if(inPara.itemName== "hpBottle"){
            // Goes through the HP setter, so healing is capped at maxHp.
            HP +=inPara.itemValue;
        }
        if(inPara.itemName== "gold"){
            GOLD+=inPara.itemValue;
        }
    }
}
}
