/*
 * When the player can afford costGold, deducts it and restores every sword in the player's list,
 * obtained or not, to full endurance.
 */
using UnityEngine;
namespace DXC{
public class BlackSmith : NPCBase
{
    public int addEndrance;
    public int costGold;
    void Start()
    {

    }
    public override void DoingAction(){
        if(playerData.GOLD >= costGold){
            playerData.GOLD -= costGold;
            playerData.swordList.ForEach(x => {
                x.currentEndurance = x.maxEndurance;
            });
        }
    }

    public override void Talk(){
        base.Talk();
    }
}
}
