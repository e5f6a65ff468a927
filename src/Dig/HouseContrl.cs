/*
 * Drives the home screen and a simple item tally. GO_HOME from clicking the Home shows the home
 * layer and its operate button and hides the board's operate panel. The leave button undoes
 * exactly those three changes. GET_ITEM payloads are counted in packageDic, keyed by Item
 * instance.
 */
using Dig;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Dig
{
    public class HouseContrl : MonoBehaviour, IListener
    {
        [SerializeField]
        public Dictionary<Item, int> packageDic;
        public Item testItem;
        public Button packageBtn;
        public Button leaveBtn;
        public GameObject packagePanelGo;
        public GameObject homeLayerGo;
        public DigFloorController fatherCtrl;
        public GameObject homeOperateBtnGo;
        // Start is called before the first frame update
        void Start()
        {
            // The dictionary is created in the same Start that registers GET_ITEM, so no item
            // event is handled before it exists.
            packageDic = new Dictionary<Item, int>();
            EventManager.Instance.AddListener(EVENT_TYPE.GET_ITEM, this);
            EventManager.Instance.AddListener(EVENT_TYPE.GO_HOME, this);
            packageBtn.onClick.AddListener(OpenPackage);
            leaveBtn.onClick.AddListener(LeaveHome);
        }

        public void OnEvent(EVENT_TYPE eventType, Component sender, UnityEngine.Object param = null)
        {
            switch (eventType)
            {
                case EVENT_TYPE.GET_ITEM:
                    AddItemToPackage((ItemPara)param);
                    break;
                case EVENT_TYPE.GO_HOME:
                    OpenHome();
                    break;
                default:
                    break;
            }
        }

        public void OpenHome()
        {
            homeLayerGo.SetActive(true);
            fatherCtrl.operatePanelGo.SetActive(false);
            homeOperateBtnGo.SetActive(true);
        }

        public void LeaveHome()
        {
            homeLayerGo.SetActive(false);
            fatherCtrl.operatePanelGo.SetActive(true);
            homeOperateBtnGo.SetActive(false);
        }

        /// <summary>
        /// The first payload for an Item sets its count, and later ones add to it: receiving 3 and
        /// then 2 of the same item stores 5.
        /// </summary>
        public void AddItemToPackage(ItemPara itemPara)
        {
            if(packageDic.ContainsKey(itemPara.item))
            {
                packageDic[itemPara.item] += itemPara.num;
            }
            else
            {
                packageDic[itemPara.item] = itemPara.num;
            }
            print("### ~");
            print(packageDic.Count);

        }

        public void OpenPackage()
        {
            packagePanelGo.SetActive(true);
        }
    }
}
