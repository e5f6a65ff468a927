/*
 * Drives an upgrade panel laid out as rows of three columns. levelValues holds each row's three
 * levels and costInt their prices, while costText, updateText and updateBtn hold the matching
 * labels and buttons, all indexed by row and then column. RefreshUpdateUI redraws levels, prices,
 * progress and button states from these lists. UpdateBtnClicked decodes a two-digit button code,
 * charges PlayerManager's money, raises one level, applies its stat change to PlayerManager and
 * redraws. The last row differs from the others in which columns unlock and which stats change,
 * and one instance persists across scenes as a singleton.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shoot
{
    public class Update_UI_Ctrl : MonoBehaviour,IListener
    {
        /// <summary>
        /// Set by the first Awake; the Instance setter discards any value given to it.
        /// </summary>
        private static Update_UI_Ctrl instance;
       

        public static Update_UI_Ctrl Instance
        {
            get
            {
                return instance;
            }

            set
            {
            }
        }
        public Text[] levelText;
        public List<MatrixInt> costInt = new List<MatrixInt>();

        public List<MatrixText> costText;
        public List<MatrixText> updateText;
        public List<MatrixBtn> updateBtn;

        private void Awake()
        {
            // 如果instance已经被赋值过，那么删除掉当前新产生的这个
            if (instance == null)
            {
                instance = this;
                // DontDestroyOnLoad keeps this first instance alive across scene loads.
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                DestroyImmediate(gameObject);
            }
        }

        /// <summary>
        /// Each row's intArray holds its three column levels, and intArray.Length also serves as
        /// the maximum shown in the level/maximum labels.
        /// </summary>
        public List<MatrixInt> levelValues;
        private void OnEnable()
        {
            RefreshUpdateUI();
          
        }

        public void RefreshUpdateUI()
        {
            // Level labels show column 0 of each row.
            for (int i = 0; i < levelText.Length; i++)
            {
                levelText[i].text = string.Format("Lv.{0}",levelValues[i].intArray[0]);
            }
            //射击，能量，收益的花费
            for (int i = 0; i < costInt.Count; i++)
            {
                for (int j = 0; j < costInt[i].intArray.Length; j++)
                {
                    // A cost set in the inspector is kept; none is below 1.
                    costInt[i].intArray[j] = System.Math.Max(costInt[i].intArray[j], 1);
                }
            }

            // Cost labels are written only when costInt and costText have the same row count;
            // otherwise an error is logged and the labels are left as they were.
            if (costInt.Count == costText.Count)
            {
            
            for (int i = 0; i < costInt.Count; i++)
            {
                for (int j = 0; j < costInt[i].intArray.Length; j++)
                {
                    costText[i].textArray[j].text = string.Format("-{0}", costInt[i].intArray[j]);
                }
            }
            }
            else {
                Debug.LogError("出错了！");
            }
           
            //射击，能量，收益的行数,i总数y
            for (int i = 0; i < levelValues.Count; i++)
            {
                updateText[i].textArray[0].GetComponentInChildren<Text>().text = string.Format("{0}/{1}", levelValues[i].intArray[0], levelValues[i].intArray.Length);

                //对应第一个y行数射击，能量，收益
                if (i < levelValues.Count - 1)
                {
                    updateBtn[i].btnArray[0].interactable = levelValues[i].intArray[0] == levelValues[i].intArray.Length ? false : true;
                    updateBtn[i].btnArray[1].interactable = levelValues[i].intArray[0] == 0 ? false : true;
                    updateBtn[i].btnArray[2].interactable = levelValues[i].intArray[0] == 0 ? false : true;
                  updateText[i].textArray[1].GetComponentInChildren<Text>().text = levelValues[i].intArray[0] == 0? "尚未解锁": string.Format("{0}/{1}", levelValues[i].intArray[1], levelValues[i].intArray.Length);
                    updateText[i].textArray[2].GetComponentInChildren<Text>().text = levelValues[i].intArray[0] == 0 ? "尚未解锁" : string.Format("{0}/{1}", levelValues[i].intArray[2], levelValues[i].intArray.Length);
                }
                else {
                    // In the last row, each column is independent and is disabled only at its
                    // maximum.
                    updateBtn[i].btnArray[0].interactable = levelValues[i].intArray[0] == levelValues[i].intArray.Length ? false : true;
                    updateBtn[i].btnArray[1].interactable = levelValues[i].intArray[1] == levelValues[i].intArray.Length ? false : true;
                    updateBtn[i].btnArray[2].interactable = levelValues[i].intArray[2] == levelValues[i].intArray.Length ? false : true;

                    updateText[i].textArray[0].GetComponentInChildren<UnityEngine.UI.Text>().text = string.Format("{0}/{1}", levelValues[i].intArray[0], levelValues[i].intArray.Length);
                    updateText[i].textArray[1].GetComponentInChildren<UnityEngine.UI.Text>().text = string.Format("{0}/{1}", levelValues[i].intArray[1], levelValues[i].intArray.Length);
                    updateText[i].textArray[2].GetComponentInChildren<UnityEngine.UI.Text>().text = string.Format("{0}/{1}", levelValues[i].intArray[2], levelValues[i].intArray.Length);


                }
                // This pass runs last, so a maxed column always ends disabled with the max label,
                // overriding the settings above. Example: levels [3, 1, 0] in a three-entry row
                // mark column 0 as maxed.
                for (int j = 0; j < updateBtn[i].btnArray.Length; j++)
                {
                    if (levelValues[i].intArray[j] == levelValues[i].intArray.Length)
                    {
                        updateText[i].textArray[j].GetComponentInChildren<UnityEngine.UI.Text>().text = "已经满级";
                        updateBtn[i].btnArray[j].interactable = false;
                    }
                 
                }
            }
        }
     
        public void UpdateBtnClicked( int xy)
        {
            int x, y;
           // xy carries the row in its tens digit and the column in its units digit, both counted
           // from 1. Example: 23 gives x = 1 and y = 2, the second row's third column.
           x=xy / 10 - 1;
            y= xy - 10 * (x+1)-1;

            // The price is read from costInt[x].intArray[y], the same cell shown in costText.
            if(PlayerManager.Instance.Money>= costInt[x].intArray[y])
            {
                PlayerManager.Instance.Money -= costInt[x].intArray[y];

                updateSound.Play();

                // A level rises only while it is below 3, and the button turns off when it reaches
                // 3.
                if (levelValues[x].intArray[y] < 3)
                {
                    levelValues[x].intArray[y]++;
                    updateBtn[x].btnArray[y].interactable = levelValues[x].intArray[y] >= 3 ? false : true;

                    switch (y)
                    {
                        //射击
                        case 0:
                            //子弹等级
                            PlayerManager.Instance.bulletLevel[x] = levelValues[x].intArray[y];
                            // Ordinary rows rebuild shoot rate and attack as base plus ratio times
                            // (level - 1), so level 2 gives attackBase + attackRatio; the last row
                            // instead adds maxHpRatio to MaxHp.
                            if (x < levelValues.Count - 1)
                            {
                                //射击频率
                                PlayerManager.Instance.shootRate[x] = PlayerManager.Instance.shootRateBase[x] + PlayerManager.Instance.shootRateRatio[x] * (PlayerManager.Instance.bulletLevel[x] - 1);
                                //子弹攻击力
                                PlayerManager.Instance.attack[x] = PlayerManager.Instance.attackBase[x] + PlayerManager.Instance.attackRatio[x] * (PlayerManager.Instance.bulletLevel[x] - 1);
                            }
                            else
                            {
                                PlayerManager.Instance.MaxHp += PlayerManager.Instance.maxHpRatio;
                            }
                            break;
                        //能量
                        case 1:
                            //上限
                            if (x < levelValues.Count - 1)
                            {
                                // Raising the maximum energy also posts ENERGY_REFRESH and refills
                                // energy to the new maximum.
                                PlayerManager.Instance.maxEnergy[x] += PlayerManager.Instance.maxEnergyRatio[x];
                                // 补满能量
                                EventManager.Instance.PostNotification(EVENT_TYPE.ENERGY_REFRESH, this, null);
                                PlayerManager.Instance.energy[x] = PlayerManager.Instance.maxEnergy[x];
                                // 重装速度
                                float energyScale = PlayerManager.Instance.maxEnergy[x] / PlayerManager.Instance.maxEnergyBase[x];
                                PlayerManager.Instance.reloadSpeedRatio[x] = PlayerManager.Instance.reloadSpeedBase[x] * energyScale;
                                PlayerManager.Instance.reloadSpeed[x] = PlayerManager.Instance.reloadSpeedBase[x] * energyScale + PlayerManager.Instance.reloadSpeedRatio[x] * levelValues[x].intArray[2];

                         
                            }
                            //护盾上限
                            else
                            {
                                // In the last row, column 1 raises MaxShield by that row's
                                // maxEnergyRatio.
                                PlayerManager.Instance.MaxShield += PlayerManager.Instance.maxEnergyRatio[x];
                            }
                            break;
                        //收益
                        case 2:
                            // 重装速度
                            if (x < levelValues.Count - 1)
                            {
                              
                                // Column 2 adds reloadSpeedRatio to the row's reload speed, or to
                                // shieldRecover for the last row.
                                PlayerManager.Instance.reloadSpeed[x] += PlayerManager.Instance.reloadSpeedRatio[x];
                            }
                            //护盾重装速度
                            else
                            {
                                PlayerManager.Instance.shieldRecover += PlayerManager.Instance.reloadSpeedRatio[x];
                            }
                            break;
                        default:
                            break;
                    }
                }
                else {
                    Debug.LogError(string.Format("x={0},y={1},等级超过限制！", x+1, y+1));
                }

               

                // Redrawing after the spend brings labels, costs and buttons in line with the new
                // level.
                RefreshUpdateUI();
            }
            else {
                // When money is short, only this button is disabled and relabelled; a later
                // RefreshUpdateUI can enable it again.
                updateBtn[x].btnArray[y].interactable = false;

                updateText[x].textArray[y].GetComponentInChildren<UnityEngine.UI.Text>().text = "钱不够！";
                print(string.Format("x={0},y={1},钱不够！", x+1, y+1));
            }
        }

      public  FMODUnity.StudioEventEmitter updateSound;

        public void OnEvent(EVENT_TYPE eventType, Component sender, UnityEngine.Object param = null)
        {
        }

        private void ShowBattleWin()
        {
           
        }
    }
    /// <summary>
    /// [System.Serializable] lets Unity show and save these per-row arrays in the inspector, which
    /// it does not do for a bare jagged array.
    /// </summary>
    [System.Serializable]
    public class MatrixInt
    {
        public int[] intArray;
     
    }
    [System.Serializable]
    public class MatrixText
    {
        public UnityEngine.UI.Text[] textArray;

    }
    [System.Serializable]
    public class MatrixBtn
    {
        public UnityEngine.UI.Button[] btnArray;
    }
}
