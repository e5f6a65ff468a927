/*
 * Wraps a PackageItem and a count so both can be passed as one UnityEngine.Object.
 */
using UnityEngine;


namespace Dig
{
    public class PassPackageItem : UnityEngine.Object
    {
        public PackageItem item;
        public int num;

        public PassPackageItem(PackageItem _item, int _n)
        {
            item = _item;
            num = _n;
        }
    }
}
