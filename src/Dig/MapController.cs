/*
 * Runs the dig-floor travel map. Clicking a MapSpot opens an info panel that describes the place,
 * then shows either an unlock view (paid with items from the shared package or with coins) or an
 * enter view. Entering posts an ENTER_POS event and tweens the player marker to the spot. It then
 * marks the spot visited and leaves only that spot and its next spots clickable. After a short
 * wait it either loads the ending scene or hides the map. currentMapSpot is the state every panel
 * method reads, so ClickLocSpot sets it before anything else.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Dig {
    public class MapController : MonoBehaviour {
        public List<MapSpot> mapSpotList;
        public MapSpot currentMapSpot;
        [Header ("infoGameObject")]
        public GameObject showInfoGo;
        public GameObject unLockImageGo;
        public GameObject enterImageGo;
        public List<GameObject> spotDescList;
        public Button closeBtn;
        public Button unLockBtn;
        public Button unLockWithMoenyBtn;
        public Button enterBtn;
        public Text locNameText;
        [HideInInspector] public UIController father;
        [Header ("材料")]
        public List<GameObject> checkGoList;
        public List<GameObject> havaPackgeGoList;
        [Header ("金币")]
        public GameObject descCoinGo;
        public Text currentCoinText;

        [Header ("地图展示信息")]
        public Sprite hasGotPosImg;
        public GameObject playerPosGo;
        public Image girlImage;
        public GameObject finalTextGo;
        /// <summary>
        /// Map index of the spot that was current before the latest ClickLocSpot; WaitAndEnter
        /// compares it with the entered spot to choose a short or long pause.
        /// </summary>
        public int lastTimeLocIndex;

        /// <summary>
        /// Every spot button starts non-interactable here; the home MapSpot re-enables itself and
        /// its next spots in its own Start, which Unity runs after this Awake.
        /// </summary>
        void Awake () {
            InactiveAll ();
            father = GameObject.FindWithTag ("DigCtrl").GetComponent<UIController> ();
            father.map = this;
        }
        // Use this for initialization
        void Start () {
            closeBtn.onClick.AddListener (() => {
                Close ();

            });
            enterBtn.onClick.AddListener (EnterSpot);
            unLockBtn.onClick.AddListener (UnlockSpot);
            unLockWithMoenyBtn.onClick.AddListener (UnlockSpotWithMoney);
        }
        /// <summary>
        /// Whenever the map is shown again, the info panel starts hidden.
        /// </summary>
        void OnEnable () {
            Close ();
        }

        public void InactiveAll () {
            mapSpotList.ForEach ((x => x.GetComponent<Button> ().interactable = false));
        }

        public void ClickLocSpot (MapSpot inMapSpot) {
            print ("click loc Spot");

            // The previous spot's index is saved before currentMapSpot is replaced; clicking the
            // spot that is already current, as the unlock methods do, makes lastTimeLocIndex equal
            // its own index.
            if (currentMapSpot != null) {
                lastTimeLocIndex = currentMapSpot.mapData.mapIndex;

            }
            currentMapSpot = inMapSpot;

            locNameText.text = currentMapSpot.mapData.locName;
            ShowLocDesc ();

            if (inMapSpot.isLocked) {

                ShowUnLockImage (inMapSpot);

            } else {
                ShowEnterImage (inMapSpot);
            }
            // Close(false) shows the panel, because Close sets it active to the negation of its
            // argument.
            Close (false);

        }

        public void ShowLocDesc () {
            spotDescList.ForEach (x => x.gameObject.SetActive (false));
            finalTextGo.SetActive (false);
            var currentDic = currentMapSpot.mapData.locNumDic;
            var ks = currentDic.Keys;

            // Keys are copied to a list so they can be paired by position with the description
            // slots.
            List<LOC_DESC> tmpList = new List<LOC_DESC> ();
            foreach (var item in ks) {
                tmpList.Add (item);
            }

            if (tmpList.Count == 0) {
                finalTextGo.SetActive (true);
                return;
            }
            // Fills only as many slots as both lists allow, so extra keys get no slot; each line
            // puts the quantity label before the place label, joined by 的.
            for (int i = 0; i < spotDescList.Count && i < tmpList.Count; i++) {
                spotDescList[i].GetComponentInChildren<Text> ().text =
                    string.Format ("{0} 的 {1}", currentDic[tmpList[i]].ToFriendlyString (), tmpList[i].ToFriendlyString ());
                spotDescList[i].SetActive (true);
            }
        }

        /// <summary>
        /// The item button is enabled only when the package holds everything in unlockDic; the coin
        /// button only when Money is at least unlockCostMoeny.
        /// </summary>
        public void ShowUnLockImage (MapSpot inMapSpot) {
            // send travel need material check to package
            if (father.package.IsEnoughPackageItemDic (inMapSpot.unlockDic)) {
                unLockBtn.interactable = true;

            } else {
                unLockBtn.interactable = false;
            }
            UpdateShowNeedItem ();
            UpdatePackageHaveItem ();
            // check if has enough coin
            if (father.gameControl.Money >= inMapSpot.unlockCostMoeny) {
                unLockWithMoenyBtn.interactable = true;
            } else {
                unLockWithMoenyBtn.interactable = false;
            }

            descCoinGo.GetComponentInChildren<Text> ().text = String.Format ("{0} 金币", inMapSpot.unlockCostMoeny);
            currentCoinText.text = String.Format ("{0} 金币", father.gameControl.Money.ToString ());
            unLockImageGo.SetActive (true);
            enterImageGo.SetActive (false);
        }

        /// <summary>
        /// Both this and UpdatePackageHaveItem take their order from GetTargetPackageList, so
        /// required and owned counts line up slot by slot.
        /// </summary>
        public void UpdateShowNeedItem () {
            // show the lock need item
            var needList = currentMapSpot.unlockDic;
            checkGoList.ForEach (x => x.gameObject.SetActive (false));
            List<PackageItem> tmpList = GetTargetPackageList ();
            for (int i = 0; i < tmpList.Count; i++) {
                PackageItem per = tmpList[i];
                var itemNum = needList[per];
                checkGoList[i].GetComponentInChildren<Text> ().text = string.Format ("{0}  X{1}", per.itemName, itemNum);
                checkGoList[i].SetActive (true);

            }
        }

        public void UpdatePackageHaveItem () {
            // show the target have item
            havaPackgeGoList.ForEach (x => x.gameObject.SetActive (false));
            List<PackageItem> tmpList = GetTargetPackageList ();
            for (int i = 0; i < tmpList.Count; i++) {
                PackageItem per = tmpList[i];
                var itemNum = father.package.GetTargetPackageItemNum (per);
                havaPackgeGoList[i].GetComponentInChildren<Text> ().text = string.Format ("{0}  X{1}", per.itemName, itemNum);
                havaPackgeGoList[i].SetActive (true);

            }
        }
        /// <summary>
        /// 获取目标地点所需的组件清单
        /// </summary>
        /// <returns></returns>
        public List<PackageItem> GetTargetPackageList () {
            var ks = currentMapSpot.unlockDic.Keys;
            List<PackageItem> tmpList = new List<PackageItem> ();
            foreach (var item in ks) {
                tmpList.Add (item);
            }
            return tmpList;
        }

        public void ShowEnterImage (MapSpot inMapSpot) {
            unLockImageGo.SetActive (false);
            enterImageGo.SetActive (true);

        }

        public void Close (bool isClose = true) {
            showInfoGo.SetActive (!isClose);
        }

        public void EnterSpot () {
            PassString tmp = new PassString (currentMapSpot.gameObject.name);
            EventManager.Instance.PostNotification (EVENT_TYPE.ENTER_POS, this, tmp);
            showInfoGo.SetActive (false);
            Sequence s = DOTween.Sequence ();
            // Duration is the squared distance divided by 12: a spot 6 units away gives 36 / 12 =
            // 3 seconds, so farther spots take disproportionately longer.
            var dis = Vector3.SqrMagnitude (playerPosGo.transform.position - currentMapSpot.transform.position);
            s.Append (playerPosGo.transform.DOMove (currentMapSpot.transform.position, dis / 12, false));
            // AfterMove runs once the tween finishes, so the visited sprite and the wait start
            // after the marker arrives.
            s.OnComplete (() => AfterMove ());

        }

        public void AfterMove () {
            currentMapSpot.gameObject.GetComponent<Image> ().sprite = hasGotPosImg;
            StartCoroutine (WaitAndEnter ());

        }

        IEnumerator WaitAndEnter () {
            if (currentMapSpot.isEnd) {
                girlImage.DOFade (1f, 0.7f);
            }
            // Resets every listed spot button, then leaves the entered spot and its nextSpotList
            // neighbours clickable.
            InactiveAll ();
            currentMapSpot.ActiveSelf ();
            currentMapSpot.ActiveNextBtn ();
            print (string.Format ("@@@@ the value loc index is : {0} ", lastTimeLocIndex));
            print (string.Format ("@@@@ the value loc index is : {0} ", currentMapSpot.mapData.mapIndex));
            //  if last time we are continue mode
            if (lastTimeLocIndex == currentMapSpot.mapData.mapIndex) {

                yield return new WaitForSeconds (0.01f);

            } else {

                yield return new WaitForSeconds (0.8f);
            }
            // The final spot stores hasFinishDigFloor = 1 in PlayerPrefs and loads DigFloorEnd
            // after 0.3 s; any other spot just hides the map object.
            if (currentMapSpot.isEnd) {
                PlayerPrefs.SetInt ("hasFinishDigFloor", 1);
                yield return new WaitForSeconds (0.3f);
                SceneManager.LoadScene ("DigFloorEnd");
            } else {
                this.CloseScene ();
            }
        }
        /// <summary>
        /// Items are consumed before the spot is unlocked; the repeat ClickLocSpot re-renders the
        /// panel, which now takes the enter branch.
        /// </summary>
        public void UnlockSpot () {
            // Consume Material

            father.package.ConsumeItemList (currentMapSpot.unlockDic);
            // Change The MapSpot to Enter Mode
            currentMapSpot.isLocked = false;
            ClickLocSpot (currentMapSpot);

        }

        /// <summary>
        /// Coins are subtracted from Money directly; like UnlockSpot, the repeat ClickLocSpot
        /// switches the panel to the enter view.
        /// </summary>
        public void UnlockSpotWithMoney () {
            father.gameControl.Money -= currentMapSpot.unlockCostMoeny;
            currentMapSpot.isLocked = false;
            ClickLocSpot (currentMapSpot);
        }

        public void CloseScene () {
            gameObject.SetActive (false);
        }

    }

}
