/*
 * Payload for BUILD_ITEM events: the item category to build and the board position to build it at.
 */
namespace Dig
{
    public class BuildItemPara : UnityEngine.Object
    {
        public ItemCategory category;
        public UnityEngine.Vector3 loc;

        public BuildItemPara(ItemCategory _category, UnityEngine.Vector3 _loc)
        {
            category = _category;
            loc = _loc;
        }
    }
}
