/*
 * An NPC whose action, run once the dialog is confirmed, takes costGold and raises the player's
 * maxHp by addMaxHp.
 */
using UnityEngine;

namespace DXC
{
    public class Trainner : NPCBase
    {
        public int addMaxHp;
        public int costGold;
        // Start is called before the first frame update
        void Start()
        {

        }
        public override void DoingAction()
        {
            // With costGold 10 and 20 gold, gold drops to 10 and maxHp rises; with 9 gold nothing
            // changes.
            if (playerData.GOLD >= costGold)
            {
                playerData.GOLD -= costGold;
                playerData.maxHp += addMaxHp;
                playerData.HP = playerData.HP;
            }
        }

        public override void Talk()
        {

            base.Talk();
        }
    }

}
