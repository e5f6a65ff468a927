using UnityEngine;

namespace Dig
{
    /// <summary>
    /// An item the package can hold; PackageCtrl finds it by index.
    /// </summary>
    [CreateAssetMenu (fileName = "newPackageItem", menuName = "DigFloor/packageItem")]
    public class PackageItem : ScriptableObject
    {
        public int index;
        public string itemName;
    }
}
