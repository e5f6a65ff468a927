/*
 * Asset holding a place's display name, the index used to compare spots, and a place-to-quantity
 * table; Odin serialization lets that Dictionary be edited and saved.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace Dig {
    /// <summary>
    /// 用于记录现在游戏打进度
    /// </summary>

    [CreateAssetMenu (fileName = "newPackageItem", menuName = "DigFloor/mapSpot")]
    public class MapSpotItem : SerializedScriptableObject {
        public string locName;
        public int mapIndex;

        public Dictionary<LOC_DESC, NUMBER_OF_ITEM> locNumDic;

        void Start () {

        }

        void Update () {

        }
    }

}
