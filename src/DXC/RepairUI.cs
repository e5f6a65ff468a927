/*
 * Lists the player's damaged weapons and repairs one for 5 gold per click. Each enable rebuilds
 * the list: every button is hidden, then one is filled and shown for each obtained sword below max
 * endurance. A click spends the gold, repairs that sword by name and rebuilds the list, so the
 * sword drops out or shows its new endurance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DXC
{
    public class RepairUI : MonoBehaviour
    {
        public Button noBtn;
        public List<GameObject> repairBtnList;
        private DXCPlayerData playerData;
        private void Awake()
        {
            playerData = GameObject.FindWithTag("Player").GetComponent<DXCPlayerData>();
        }

        private void OnEnable()
        {
            ReloadWeaponData();
        }

        // Start is called before the first frame update
        private void Start()
        {
            noBtn.onClick.AddListener(Exit);
        }

        private void ReloadWeaponData()
        {
            repairBtnList.ForEach(x =>
            {
                x.gameObject.SetActive(false);
            });
            var tmpData = playerData.swordList.FindAll(x => x.isGet && x.currentEndurance < x.maxEndurance);
            for (int i = 0; i < tmpData.Count; i++)
            {
                var tmpWeaponData = tmpData[i];
                // Buttons are taken from the pool by position, so there must be at least as many
                // buttons as damaged swords, or this throws ArgumentOutOfRangeException.
                var tmpObj = repairBtnList[i];
                var tmpItemName = tmpWeaponData.itemName;
                var str = tmpItemName + " 耐久:" + tmpWeaponData.currentEndurance + "/" + tmpWeaponData.maxEndurance;
                tmpObj.GetComponentInChildren<Text>().text = str;
                // Clearing old listeners stops a reused button from also repairing a sword from an
                // earlier listing.
                tmpObj.GetComponent<Button>().onClick.RemoveAllListeners();
                tmpObj.GetComponent<Button>().onClick.AddListener(() => { RepairSword(tmpItemName); });
                tmpObj.SetActive(true);
            }
        }

        private void RepairSword(string swordName)
        {
            if (playerData.GOLD >= 5)
            {
                playerData.GOLD -= 5;
                var tmpItem = playerData.swordList.Find(x => x.itemName == swordName);
                tmpItem.RepairSword();
            }
            ReloadWeaponData();
        }

        private void Exit()
        {
            gameObject.SetActive(false);
        }
    }
}
