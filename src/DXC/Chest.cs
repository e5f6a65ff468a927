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
        // Always gives 3 gold; the addGold field is not read here.
        var passPara = new GetItemPara("gold", 3);
        EventManager.Instance.PostNotification(EVENT_TYPE.GET_ITEM, this, passPara);
    }
}
}
