/*
 * Payload for GET_ITEM: which Item was received and how many.
 */
namespace Dig
{
    public class ItemPara : UnityEngine.Object
    {
        public Item item;
        public int num;
        public ItemPara(Item _item, int _num)
        {
            item = _item;
            num = _num;
        }
    }
}
