/*
 * Posts a GET_ITEM event named "gold" carrying addGold; DXCPlayerData.CheckItem then adds that
 * amount to GOLD.
 */
using UnityEngine;
namespace DXC{
public class Chest : IItemBase
{
    public int addGold;
    void Start()
    {
        
    }
    
    public override void GetItem(){
        base.GetItem();
        var passPara = new GetItemPara("gold", addGold);
        EventManager.Instance.PostNotification(EVENT_TYPE.GET_ITEM, this, passPara);
    }
}
}
