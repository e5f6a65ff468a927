/*
 * Runs the 9-by-9 dig board. It spawns pieces into chessBoard and alternates between a day layout
 * of trees and a night layout of a dog, roads and zombies. Board positions run from -4 to 4 on x
 * and y and map to chessBoard indices by adding 4. The Home sits at the centre cell [4][4] and is
 * never cleared. A tile click arrives as CLICKER_CLICK, fills the description texts and wires the
 * operate button to Dig, which posts DIG back out. The dig, bullet, durability and sang counters
 * also live here, and their setters refresh the UI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace Dig
{
    /// <summary>
    /// Which half of the cycle is showing; TimeChanged flips it and picks which layout to build.
    /// </summary>
    public enum TimeState
    {
        Day,
        Night
    }

    public class DigFloorController : MonoBehaviour, IListener
    {
        // 暂时使用 floorController 控制数值
        public int digValue = 0;
        public int bulletValue = 0;
        public int currentDurable = 0;
        public int maxDurable = 0;
        public int sang;
        public int maxSang;

        private List<int> randomSeed = new List<int>()
    {                           -4, -3, -2,        2, 3, 4    };

        public int day = 1;
        /// <summary>
        /// Board position of the Home; CheckGoHome counts reaching it as success.
        /// </summary>
        private Vector3 centerPoint = new Vector3(0f, 0f, 0f);
        /// <summary>
        /// Positions filled by BuildItem in the current layout. GetUsefulV3 skips these, and Clear
        /// resets the list.
        /// </summary>
        private List<Vector3> existV3List = null;
        /// <summary>
        /// Indexed [x + 4][y + 4], and a null entry is an empty cell; for example, position (-4, 2)
        /// is chessBoard[0][6].
        /// </summary>
        public List<List<DigClicker>> chessBoard;

        //暂时使用ui控制数值
        [Header("### UI")]
        public Button turnTimeBtn;

        public GameObject operatePanelGo;
        public Button operateBtn;
        public List<Text> descTextList;

        public Text digText;
        public Text bulletText;
        public Text sangText;

        // Time 操作
        public GameObject dayGo;
        public GameObject nightGo;
        public TimeFly timerFly;
        public CheckPanel nightCheckPanel;
        public TimeState timeState = TimeState.Night;
        /// <summary>
        /// Writing through this property keeps digText in step; assigning digValue directly would
        /// leave the label stale.
        /// </summary>
        public int DigValue
        {
            get => digValue;
            set
            {
                digValue = value;
                digText.text = digValue.ToString();
            }
        }
        /// <summary>
        /// Same as DigValue, but for bullets and bulletText.
        /// </summary>
        public int BulletValue
        {
            get => bulletValue;
            set
            {
                bulletValue = value;
                bulletText.text = bulletValue.ToString();
            }
        }

        public int Day { get => day; set => day = value; }
        /// <summary>
        /// Negative values clamp to 0, so 10 durability taking 15 damage shows 0/maxDurable on the
        /// Home's slider and text.
        /// </summary>
        public int Durable
        {
            get { return currentDurable; }
            set
            {
                currentDurable = value <= 0 ? 0 : value;
                myHome.durableSlider.value = currentDurable;
                myHome.durableText.text = currentDurable + "/" + maxDurable;
            }
        }
        /// <summary>
        /// Clamped at 0 like Durable and shown as "sang / maxSang".
        /// </summary>
        public int Sang
        {
            get => sang;
            set
            {
                sang = value <= 0 ? 0 : value;
                sangText.text = sang + " / " +  maxSang;
            }
        }

        [Header("### Day GameObject")]
        public GameObject treeGo;
        [Header("### Night GameObject")]
        public GameObject DogGo;
        public GameObject ZombieGo;
        public GameObject RoadGo;
        public GameObject HomeGo;
        public GameObject kujijiZombie;
        [Header("tmp")]
        public Home myHome;

        /// <summary>
        /// Builds a grid of nine lists of nine nulls and places the Home at the centre. The first
        /// day layout is then built at once, without the end-of-frame wait.
        /// </summary>
        void Start()
        {
            existV3List = new List<Vector3>();
            EventManager.Instance.AddListener(EVENT_TYPE.CLICKER_CLICK, this);
            EventManager.Instance.AddListener(EVENT_TYPE.BUILD_ITEM, this);
            EventManager.Instance.AddListener(EVENT_TYPE.OPERATE_VALUE, this);

            chessBoard = new List<List<DigClicker>>();
            for (int i = 0; i < 9; i++)
            {
                List<DigClicker> floorList = new List<DigClicker>() { null, null, null, null, null, null, null, null, null };
                chessBoard.Add(floorList);
            }
            turnTimeBtn.onClick.AddListener(CheckTimeChanged);
            timerFly.Use();
            // The Home is not added to existV3List. GetFromSeed never yields (0, 0), so random
            // placement still passes over this cell.
            chessBoard[4][4] = myHome;

            BuildDay();

        }

        /// <summary>
        /// Clears every cell except the Home and schedules the other layout. Going from night to
        /// day first subtracts the damage of the zombies still on the board, before Clear removes
        /// them, and advances the day counter.
        /// </summary>
        public void TimeChanged()
        {
            if (timeState == TimeState.Day)
            {
                timeState = TimeState.Night;
                timerFly.Use();
                nightGo.SetActive(true);
                dayGo.SetActive(false);
                Clear();
                // Building waits for the end of the frame, so the pieces Clear destroyed are
                // already gone when the new ones spawn.
                StartCoroutine(WaitBuildNight());
            }
            else
            {
                timeState = TimeState.Day;
                Durable -= CalcDamage();
                Day += 1;
                timerFly.Use();
                dayGo.SetActive(true);
                nightGo.SetActive(false);
                Clear();
                StartCoroutine(WaitBuildDay());
            }

        }

        /// <summary>
        /// Handler for turnTimeBtn. By day it switches straight to night. By night it does not
        /// switch; instead it opens nightCheckPanel with the damage the current zombies would deal.
        /// </summary>
        public void CheckTimeChanged()
        {
            if (timeState == TimeState.Day)
            {
                TimeChanged();
            }
            else
            {
                CalcDamage();
                nightCheckPanel.Init(CalcDamage());
                nightCheckPanel.gameObject.SetActive(true);
                
            }
        }

        /// <summary>
        /// Sums Damage() over every non-null cell whose IsZombie() is true, so an empty or
        /// zombie-free board gives 0.
        /// </summary>
        public int CalcDamage()
        {
            int tmpInt = 0;
            for (int i = 0; i < chessBoard.Count; i++)
            {
                for (int j = 0; j < chessBoard[i].Count; j++)
                {
                    if (chessBoard[i][j] != null && chessBoard[i][j].IsZombie())
                    {
                        tmpInt += chessBoard[i][j].Damage();
                    }
                }
            }
            print("### damage is");
            print(tmpInt);
            return tmpInt;
        }

        IEnumerator WaitBuildNight()
        {
            yield return new WaitForEndOfFrame();
            BuildNight();
        }
        IEnumerator WaitBuildDay()
        {
            yield return new WaitForEndOfFrame();
            BuildDay();
        }

        public void BuildDay()
        {
            for (int i = 0; i < 5; i++)
            {
                Vector3 uv3 = GetUsefulV3();
                BuildItem(treeGo, uv3);
            }
        }

        /// <summary>
        /// Fills the board in a fixed order: dog, five kujijiZombie, five roads, then a ZombieGo in
        /// every cell still empty except the centre. Only the random placements therefore decide
        /// which cells hold something other than a plain zombie.
        /// </summary>
        public void BuildNight()
        {
            // The creature takes [7][7] before any random placement.
            BuildItem(DogGo, new Vector3(3, 3));
            for (int i = 0; i < 5; i++)
            {
                Vector3 uv3 = GetUsefulV3();
                BuildItem(kujijiZombie, uv3);
            }
            for (int i = 0; i < 5; i++)
            {
                BuildItem(RoadGo, GetUsefulV3());
            }

            /// 塞僵尸
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    if (chessBoard[i][j] == null && !(i == 4 && j == 4))
                    {
                        // Index (i, j) maps back to position (i - 4, j - 4); for example, [0][8]
                        // becomes (-4, 4).
                        Vector3 tmpV = new Vector3(i - 4, j - 4);
                        BuildItem(ZombieGo, tmpV);
                    }
                }
            }
        }


        /// <summary>
        /// Destroys and nulls every occupied cell except [4][4], so the Home survives both day and
        /// night. It then starts a fresh existV3List.
        /// </summary>
        public void Clear()
        {
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    if (!(i == 4 && j == 4))
                    {
                        if (chessBoard[i][j] != null)
                        {
                            Destroy(chessBoard[i][j].gameObject);
                            chessBoard[i][j] = null;
                        }
                    }

                }
            }
            existV3List = new List<Vector3>();
        }

        /// <summary>
        /// Depth-first search from inPoint to centerPoint over walkable neighbours. path serves as
        /// the visited set: a neighbour is added before recursing into it and never removed, so
        /// each cell is explored at most once and cycles end. Returns true as soon as any branch
        /// reaches the centre, comparing x and y only.
        /// </summary>
        public bool CheckGoHome(Vector3 inPoint,List<Vector3> path)
        {
            print("inPoint");
            print(inPoint);
            print("path");
            print(path.Count);
            if (inPoint.x == centerPoint.x && inPoint.y == centerPoint.y)
            {
                return true;
            }

            if (ExistWalkable(inPoint))
            {
                List<Vector3> listV3 = GetAllWalkable(inPoint);
                for (int i = 0; i < listV3.Count; i++)
                {
                    if (!path.Contains(listV3[i]))
                    {
                        path.Add(listV3[i]);
                        if (CheckGoHome(listV3[i], path))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 是否存在可行走点
        /// </summary>
        public bool ExistWalkable(Vector3 inPoint)
        {
            // Checks the four neighbours in the order up, down, right, left and skips those
            // outside -4..4, so an edge cell such as (4, 0) tests only three.
            List<Vector3> tmpList = new List<Vector3>() { inPoint + Vector3.up, inPoint - Vector3.up, inPoint + Vector3.right, inPoint - Vector3.right };
            for(int i = 0; i < tmpList.Count; i++)
            {
                if ((int)tmpList[i].x > 4 || (int)tmpList[i].x < -4) { continue; }
                if ((int)tmpList[i].y > 4 || (int)tmpList[i].y < -4) { continue; }
                if (chessBoard[((int)tmpList[i].x) + 4][((int)tmpList[i].y) + 4].isWalk)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 在辐射范围内的可行走点
        /// </summary>
        public List<Vector3> GetAllWalkable(Vector3 inPoint)
        {
            // Same neighbours and bounds as ExistWalkable, but collects every walkable one. The
            // bounds tests come first in the && chain, so out-of-range neighbours never index
            // chessBoard.
            List<Vector3> backList = new List<Vector3>();
            List<Vector3> tmpList = new List<Vector3>() { inPoint + Vector3.up, inPoint - Vector3.up, inPoint + Vector3.right, inPoint - Vector3.right };
            for (int i = 0; i < tmpList.Count; i++)
            {
                if ((int)tmpList[i].x <= 4 && (int)tmpList[i].x >= -4 && (int)tmpList[i].y <= 4 && (int)tmpList[i].y >= -4 && chessBoard[((int)tmpList[i].x) + 4][((int)tmpList[i].y) + 4].isWalk)
                {
                    backList.Add(tmpList[i]);
                }
            }
            return backList;
        }

        /// <summary>
        /// The prefab must carry a DigClicker, because that component receives its location and is
        /// what goes into the board cell.
        /// </summary>
        public void BuildItem(GameObject inGo, Vector3 tmpPos)
        {
            var newGo = Instantiate(inGo);
            newGo.transform.position = tmpPos;
            newGo.GetComponent<DigClicker>().location = tmpPos;
            chessBoard[(int)tmpPos.x + 4][(int)tmpPos.y + 4] = newGo.GetComponent<DigClicker>();
            existV3List.Add(tmpPos);
        }

        /// <summary>
        /// Draws up to (9 - 1) * 9 = 72 random positions and returns the first one not in
        /// existV3List. If all 72 draws hit used cells, it returns Vector3.zero, the Home's
        /// position.
        /// </summary>
        private Vector3 GetUsefulV3()
        {
            Vector3 backV3 = Vector3.zero;
            for (int i = 0; i < (9 - 1) * 9; i++)
            {
                Vector3 tmpVector3 = GetFromSeed();
                if (!existV3List.Contains(tmpVector3))
                {
                    backV3 = tmpVector3;
                    break;
                }

            }
            return backV3;
        }

        /// <summary>
        /// The integer Random.Range excludes its upper bound, so a and b each fall in -4..4. Only
        /// (0, 0) passes the test and is redrawn by recursion, leaving 80 possible results.
        /// </summary>
        private Vector3 GetFromSeed()
        {
            int a = UnityEngine.Random.Range(-4, 5);
            int b = UnityEngine.Random.Range(-4, 5);
            if (a < 1 && a > -1 && b < 1 && b > -1)
            {
                return GetFromSeed();
            }
            else
            {

                return new Vector3(a, b, 0f);
            }
        }

        /// <summary>
        /// Posts DIG with a DigPara that holds only the location (no texts, consume 0), then hides
        /// the operate button and the description texts.
        /// </summary>
        public void Dig(Vector3 loc)
        {
            var tmpPara = new DigPara(loc);
            EventManager.Instance.PostNotification(EVENT_TYPE.DIG, this, tmpPara);
            operateBtn.gameObject.SetActive(false);
            ClearInfo();
        }

        //IListener _____________________________________________________
        public void OnEvent(EVENT_TYPE eventType, Component sender, UnityEngine.Object param = null)
        {
            switch (eventType)
            {
                case EVENT_TYPE.CLICKER_CLICK:
                    ShowClickerInfo((DigPara)param);
                    break;
                case EVENT_TYPE.OPERATE_VALUE:
                    OpeateDigValue((OperateValuePara)param);
                    break;
                case EVENT_TYPE.BUILD_ITEM:
                    InfoBuildItem((BuildItemPara)param);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only ItemCategory.Road builds anything, spawning RoadGo at the requested location.
        /// </summary>
        public void InfoBuildItem(BuildItemPara inPara)
        {
            ItemCategory category = inPara.category;
            switch (category)
            {
                case ItemCategory.Road:
                    BuildItem(RoadGo, inPara.loc);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Adds operateValue to the counter its category names, going through the properties so the
        /// labels update. A negative value subtracts, and nothing here clamps the result.
        /// </summary>
        public void OpeateDigValue(OperateValuePara inPara)
        {
            if (inPara.category == OperateValueCategory.Dig)
            {
                DigValue += inPara.operateValue;
            }
            if (inPara.category == OperateValueCategory.Bullet)
            {
                BulletValue += inPara.operateValue;
            }
        }

        public void OpeateBulletValue(OperateValuePara inPara)
        {
            BulletValue += inPara.operateValue;
        }

        /// <summary>
        /// Old listeners are removed first, so a click cannot also run the Dig of a previously
        /// selected cell. inPara.descTextList must have no more entries than the Text slots in
        /// descTextList.
        /// </summary>
        public void ShowClickerInfo(DigPara inPara)
        {
            operateBtn.onClick.RemoveAllListeners();
            ClearInfo();
            for (int i = 0; i < inPara.descTextList.Count; i++)
            {
                descTextList[i].text = inPara.descTextList[i];
                descTextList[i].gameObject.SetActive(true);
            }

            if (inPara.category == Clicker_Category.SAVE_CREATURE)
            {
                SaveCreateClicked(inPara);
            }

            // Grass costs dig points and zombies cost bullets. With consume 3 and DigValue 2, a
            // grass tile shows the button but disables it.
            if (inPara.category == Clicker_Category.GRASS || inPara.category == Clicker_Category.ZOMBIE)
            {

                operateBtn.GetComponentInChildren<Text>().text = "消耗 " + inPara.consume;
                Vector3 tmpLoc = inPara.loc;
                operateBtn.onClick.AddListener(() => { Dig(tmpLoc); });
                operateBtn.gameObject.SetActive(true);
                if (inPara.category == Clicker_Category.GRASS)
                {
                    if (inPara.consume <= DigValue)
                    {
                        operateBtn.interactable = true;
                    }
                    else { operateBtn.interactable = false; }
                }
                else if (inPara.category == Clicker_Category.ZOMBIE)
                {
                    if (inPara.consume <= BulletValue)
                    {
                        operateBtn.interactable = true;
                    }
                    else { operateBtn.interactable = false; }
                }

            }

        }

        /// <summary>
        /// Runs CheckGoHome from the creature's cell with a fresh path list. The button gets a Dig
        /// callback and is enabled only when a walkable route to the centre exists; it is shown
        /// either way.
        /// </summary>
        public void SaveCreateClicked(DigPara para)
        {
            List<Vector3> tmpV3 = new List<Vector3>();
            if (!CheckGoHome(para.loc, tmpV3))
            {
                print("can not go home");
                operateBtn.interactable = false;
                operateBtn.GetComponentInChildren<Text>().text = "无法拯救";
            }
            else
            {
                print("go home");
                operateBtn.interactable = true;
                operateBtn.GetComponentInChildren<Text>().text = "拯救";
                operateBtn.onClick.AddListener(() => { Dig(para.loc); });
            }
            operateBtn.gameObject.SetActive(true);
        }

        /// <summary>
        /// Hides every description slot; ShowClickerInfo re-enables only as many as the next piece
        /// supplies.
        /// </summary>
        public void ClearInfo()
        {
            for (int i = 0; i < descTextList.Count; i++)
            {
                descTextList[i].gameObject.SetActive(false);
            }
        }


    }
}
