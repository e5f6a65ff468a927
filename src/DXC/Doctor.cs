/*
 * Trades costGold for addHp when the player can afford it; the HP setter caps the result at maxHp.
 */
using UnityEngine;
namespace DXC{
public class Doctor : NPCBase
{
    public int addHp;
    public int costGold;
    void Start()
    {
        
    }

    public override void DoingAction(){
        if(playerData.GOLD >= costGold){
            playerData.GOLD -= costGold;
            playerData.HP += addHp;
        }
    }

    public override void Talk(){
        base.Talk();
    }
}
}
