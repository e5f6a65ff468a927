/*
 * Scene component holding an item's display name, sprite, description and short name.
 */
using UnityEngine;

namespace Dig
{
    [System.Serializable]
    public class Item : MonoBehaviour
    {
        public string itemName;
        public Sprite image;
        public string desc;
        public string shortName;
    }
}
