/*
 * After a two-second delay, sets the stored count of each package item at indices 1 to 18 to 100.
 * It then refreshes that item's UI through PackageCtrl.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Dig
{
    public class GM_Controller : MonoBehaviour
    {
        public PackageCtrl myPackage;

        // Start is called before the first frame update
        void Start()
        {
            StartCoroutine(WaitAndAddData());
        }

        IEnumerator WaitAndAddData()
        {
            yield return new WaitForSeconds(2f);
            print(string.Format("@@@@ the value short name is : {0} ",myPackage));
            for (int i = 0; i < 18; i++)
            {
                // i + 1 shifts the loop's 0..17 to indices 1..18.
                PackageItem myItem = myPackage.GetTargetIndexPackageItem(i + 1);
                myPackage.packageItemNumDic[myItem] = 100;
                myPackage.UpdateItemUI(myItem);
            }

        }


    }
}
