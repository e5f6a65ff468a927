/*
 * One clickable place on the travel map. It builds its unlock requirements from two inspector
 * lists, locks itself unless it is home, and forwards clicks to the parent MapController.
 * nextSpotList decides which spots become clickable after this one is entered.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Dig {
    public class MapSpot : MonoBehaviour {

        public MapSpotItem mapData;
        public bool isHome;
        public bool isEnd;
        public List<MapSpot> nextSpotList;

        public MapController father;
        public bool isLocked;
        public Button myBtn;

        [SerializeField]
        public Dictionary<PackageItem, int> unlockDic;

        [Header ("解锁需求道具")]
        public List<PackageItem> packageList;
        public List<int> numList;

        [Header ("解锁需要金币")]

        public int unlockCostMoeny;

        /// <summary>
        /// unlockDic pairs packageList[i] with numList[i]; numList needs at least as many entries
        /// as packageList, and a repeated item makes Dictionary.Add throw.
        /// </summary>
        void Awake () {
            unlockDic = new Dictionary<PackageItem, int> ();
            for (int i = 0; i < packageList.Count; i++) {
                unlockDic.Add (packageList[i], numList[i]);
            }
        }
        // Use this for initialization
        void Start () {
            father = GetComponentInParent<MapController> ();
            // The home spot becomes the controller's current spot and opens itself and its
            // neighbours; every other spot starts locked.
            if (isHome) {
                father.currentMapSpot = this;
                ActiveSelf ();
                ActiveNextBtn ();
                isLocked = false;
            } else {

                isLocked = true;
            }
            myBtn = GetComponent<Button> ();
            myBtn.onClick.AddListener (ClickThisSpot);

        }

        public void ActiveSelf () {
            GetComponent<Button> ().interactable = true;
        }

        public void ActiveNextBtn () {
            nextSpotList.ForEach (x => x.GetComponent<Button> ().interactable = true);

        }

        public void ClickThisSpot () {
            father.ClickLocSpot (this);
        }

    }

}
