/*
 * Packs an item name and amount into a UnityEngine.Object for use as an event param; without an
 * amount, itemValue is 0.
 */
using UnityEngine;

namespace DXC
{
    public class GetItemPara : UnityEngine.Object
    {
        public string itemName;
        public int itemValue;
        public GetItemPara(string _itemName)
        {
            this.itemName = _itemName;
            this.itemValue = 0;
        }
        public GetItemPara(string _itemName, int _itemValue)
        {
            this.itemName = _itemName;
            this.itemValue = _itemValue;
        }

    }
}
