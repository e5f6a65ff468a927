/*
 * Extension methods that turn the NUMBER_OF_ITEM and LOC_DESC enums into Chinese display labels;
 * MapController joins one of each into every place description line on the map info panel.
 */
using UnityEngine;

namespace Dig {
    public static class EXtensionMethods {
        public static string ToFriendlyString (this NUMBER_OF_ITEM e) {
            switch (e) {
                case NUMBER_OF_ITEM.MANY:
                    return "大量";
                case NUMBER_OF_ITEM.MORE:
                    return "很多";
                case NUMBER_OF_ITEM.NORMAL:
                    return "正常数量";
                case NUMBER_OF_ITEM.LITTLE:
                    return "少量";
                case NUMBER_OF_ITEM.NONE:
                    return "不存在";
                // Any value without a case, such as an integer cast to the enum outside its
                // members, yields the English fallback text instead of throwing.
                default:
                    return "Horrible Failure!!";
            }
        }

        /// <summary>
        /// Same pattern for place kinds, with the same fallback for unmatched values.
        /// </summary>
        public static string ToFriendlyString (this LOC_DESC e) {
            switch (e) {
                case LOC_DESC.Tree:
                    return "树木";
                case LOC_DESC.Grass:
                    return "草地";
                case LOC_DESC.Rock:
                    return "石头";
                case LOC_DESC.Ore:
                    return "矿石";
                case LOC_DESC.Water:
                    return "水池";
                case LOC_DESC.Meat:
                    return "小动物";
                default:
                    return "Horrible Failure!!";
            }
        }
    }
}
