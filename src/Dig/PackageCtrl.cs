using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Dig
{
    /// <summary>
    /// The package: how many of each item the player holds. Each item's row is the Text at the
    /// same position in itemTextList. Items dug up arrive through GET_PACKAGE_ITEM.
    /// </summary>
    public class PackageCtrl : MonoBehaviour, IListener
    {
        public List<PackageItem> packageItemList;
        public List<Text> itemTextList;
        public Dictionary<PackageItem, int> packageItemNumDic = new Dictionary<PackageItem, int>();

        void Start()
        {
            EventManager.Instance.AddListener(EVENT_TYPE.GET_PACKAGE_ITEM, this);
            packageItemList.ForEach(x => UpdateItemUI(x));
        }

        public void OnEvent(EVENT_TYPE eventType, Component sender, Object param = null)
        {
            if (eventType == EVENT_TYPE.GET_PACKAGE_ITEM)
            {
                PassPackageItem pass = (PassPackageItem)param;
                packageItemNumDic[pass.item] = GetTargetPackageItemNum(pass.item) + pass.num;
                UpdateItemUI(pass.item);
            }
        }

        /// <summary>
        /// The item whose index field matches, or null.
        /// </summary>
        public PackageItem GetTargetIndexPackageItem(int index)
        {
            return packageItemList.Find(x => x.index == index);
        }

        public int GetTargetPackageItemNum(PackageItem item)
        {
            int num;
            packageItemNumDic.TryGetValue(item, out num);
            return num;
        }

        public bool IsEnoughPackageItemDic(Dictionary<PackageItem, int> needDic)
        {
            foreach (KeyValuePair<PackageItem, int> kv in needDic)
            {
                if (GetTargetPackageItemNum(kv.Key) < kv.Value) return false;
            }
            return true;
        }

        /// <summary>
        /// Takes the counts without checking them; callers check IsEnoughPackageItemDic first.
        /// </summary>
        public void ConsumeItemList(Dictionary<PackageItem, int> needDic)
        {
            foreach (KeyValuePair<PackageItem, int> kv in needDic)
            {
                packageItemNumDic[kv.Key] = GetTargetPackageItemNum(kv.Key) - kv.Value;
                UpdateItemUI(kv.Key);
            }
        }

        public void UpdateItemUI(PackageItem item)
        {
            int i = packageItemList.IndexOf(item);
            if (i < 0 || i >= itemTextList.Count) return;
            itemTextList[i].text = string.Format("{0}  X{1}", item.itemName, GetTargetPackageItemNum(item));
        }
    }
}
