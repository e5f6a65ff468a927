/*
 * A spawner that persists across scene loads as a singleton. While isGenerating is set, every
 * frame it maps PlayerManager.Mission to a column: 11, 12 and 13 give 0, 1 and 2, and any other
 * mission gives 0. It then counts down three timers and spawns enemy types 0, 1 and 2 at random
 * points in the leftDown to rightUp rectangle while that column's counts last. It also runs a boss
 * shadow phase. SHADOW_START spawns a shadow at each shadow point, aligned to the sender's height.
 * Each SHADOW_DEAD is counted, and at two it posts SHADOW_ALL_DEAD.
 */
using UnityEngine;

namespace Shoot
{
    public class EnemyGenerator : MonoBehaviour, IListener
    {
        #region Singleton

        public bool isGenerating = true;
        private static EnemyGenerator instance;
        public static EnemyGenerator Instance
        {
            get => instance;
            // The setter is empty, so assigning Instance has no effect. Only Awake sets it.
            set { }
        }

        private void Awake()
        {
            // The first instance survives scene loads. Later ones hand it their configured counts,
            // so a replayed mission spawns again, and remove only this component, not their
            // GameObject.
            if (instance == null)
            {
                instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                instance.counts1 = counts1;
                instance.counts2 = counts2;
                instance.counts3 = counts3;
                DestroyImmediate(this);
            }
        }

        #endregion

        public Transform leftDown;
        public Transform rightUp;
        public GameObject[] enemies;
        public GameObject[] bosses;
        public float[] rate1;
        /// <summary>
        /// Countdown timers. Start sets only rateTemp1, to rate1[0], so rateTemp2 and rateTemp3
        /// start at 0. Types 1 and 2 can therefore spawn on the very first frame if their counts
        /// allow.
        /// </summary>
        private float rateTemp1;
        public float[] rate2;
        private float rateTemp2;
        public float[] rate3;
        private float rateTemp3;
        /// <summary>
        /// Remaining spawn counts per mission column. Each array needs at least three entries,
        /// because missions 11 to 13 index columns 0 to 2.
        /// </summary>
        public int[] counts1;
        private int countTemp1;
        public int[] counts2;
        private int countTemp2;
        public int[] counts3;
        private int countTemp3;
        public float randomSpeed;
        public Transform enemyParent;
        /// <summary>
        /// Counts SHADOW_DEAD events, and goes back to 0 after SHADOW_ALL_DEAD is posted.
        /// </summary>
        private int shadowCount;

        public GameObject[] boss2ShadowPoints;
        public Object boss2Shadow;

        public Vector3 shadowDeadPoint;

        // Start is called before the first frame update
        private void Start()
        {
            EventManager.Instance.AddListener(EVENT_TYPE.SHADOW_START, this);
            EventManager.Instance.AddListener(EVENT_TYPE.SHADOW_DEAD, this);
            rateTemp1 = rate1[0];
        }

        // Update is called once per frame
        private void Update()
        {
            if (isGenerating)
            {
                int missionIdx = 0;
                switch (PlayerManager.Instance.Mission)
                {
                    case 11:
                        {
                            missionIdx = 0;
                            break;
                        }
                    case 12:
                        {
                            missionIdx = 1;
                            break;
                        }
                    case 13:
                        {
                            missionIdx = 2;
                            break;
                        }
                }
                // The remaining counts live in the public arrays and are decremented there, so the
                // inspector arrays are used up during play, until the scene is loaded again.
                countTemp1 = counts1[missionIdx];
                countTemp2 = counts2[missionIdx];
                countTemp3 = counts3[missionIdx];

                rateTemp1 -= Time.deltaTime;
                rateTemp2 -= Time.deltaTime;
                rateTemp3 -= Time.deltaTime;
                // A type spawns when its timer has run out and its count is above 0. The timer is
                // then reloaded from the current mission's rate. Example: in mission 12 with
                // rate1[1] = 2 and counts1[1] = 3, three type 0 enemies appear, 2 s apart. While a
                // count is 0, its timer keeps going further below zero.
                if (rateTemp1 <= 0 && countTemp1 > 0)
                {
                    Generate(false, 0, 1);
                    rateTemp1 = rate1[missionIdx];
                    counts1[missionIdx]--;
                }
                if (rateTemp2 <= 0 && countTemp2 > 0)
                {
                    Generate(false, 1, 1);
                    rateTemp2 = rate2[missionIdx];
                    counts2[missionIdx]--;
                }
                if (rateTemp3 <= 0 && countTemp3 > 0)
                {
                    Generate(false, 2, 1);
                    rateTemp3 = rate3[missionIdx];
                    counts3[missionIdx]--;
                }
            }
            // This check runs whether or not isGenerating is set. The event fires on the frame
            // shadowCount equals 2, and then the count starts again.
            if (shadowCount == 2)
            {
                EventManager.Instance.PostNotification(EVENT_TYPE.SHADOW_ALL_DEAD, this);
                shadowCount = 0;
            }
        }

        /// <summary>
        /// Spawns under enemyParent at z 0. A normal enemy gets a random x and y inside the
        /// rectangle. A boss is always centred at x 0 with a random y.
        /// </summary>
        public void Generate(bool isBoss, int idx, int count)
        {
            for (int i = 0; i < count; i++)
            {
                if (!isBoss)
                {
                    Instantiate(enemies[idx], enemyParent).transform.position =
                        new Vector3(Random.Range(leftDown.position.x, rightUp.position.x),
                        Random.Range(leftDown.position.y, rightUp.position.y), 0);
                }
                else
                {
                    Instantiate(bosses[idx], enemyParent).transform.position =
                        new Vector3(0, Random.Range(leftDown.position.y, rightUp.position.y), 0);
                }
            }
        }

        /// <summary>
        /// 重写加强版敌人生成器
        /// </summary>

        public void Generate(bool isBoss, int idx, int count, float speed, float attack, float hp)
        {
            for (int i = 0; i < count; i++)
            {
                if (!isBoss)
                {
                    GameObject enemy = Instantiate(enemies[idx], enemyParent);
                    enemy.transform.position = new Vector3(Random.Range(leftDown.position.x, rightUp.position.x), Random.Range(leftDown.position.y, rightUp.position.y), 0);
                    enemy.GetComponent<EnemyManager>().moveSpeed = speed;
                    enemy.GetComponent<EnemyManager>().attack = attack;
                    enemy.GetComponent<EnemyManager>().hp = hp;
                }
                else
                {
                    GameObject enemy = Instantiate(bosses[idx], enemyParent);
                    enemy.transform.position = new Vector3(0, Random.Range(leftDown.position.y, rightUp.position.y), 0);
                    enemy.GetComponent<EnemyManager>().moveSpeed = speed;
                    enemy.GetComponent<EnemyManager>().attack = attack;
                    enemy.GetComponent<EnemyManager>().hp = hp;
                }
            }
        }

        public void OnEvent(EVENT_TYPE eventType, Component sender, Object param = null)
        {
            switch (eventType)
            {
                case EVENT_TYPE.SHADOW_START:
                    {
                        // For each point, all the slots are first moved to the sender's y, keeping
                        // their x. A shadow is then created as a child of point i at its local
                        // origin, and it replaces point i in the array. Later passes therefore
                        // move shadows already sitting at that height.
                        for (int i = 0; i < boss2ShadowPoints.Length; i++)
                        {
                            for (int j = 0; j < boss2ShadowPoints.Length; j++)
                            {
                                boss2ShadowPoints[j].transform.position = new Vector3(boss2ShadowPoints[j].transform.position.x, sender.transform.position.y, 0);
                            }
                            boss2ShadowPoints[i] = Instantiate(boss2Shadow, boss2ShadowPoints[i].transform, false) as GameObject;
                        }
                        break;
                    }
                case EVENT_TYPE.SHADOW_DEAD:
                    {
                        shadowCount += 1;
                        // Only the most recent shadow's position is kept. The mission 23 boss
                        // reappears at this y.
                        shadowDeadPoint = sender.transform.position;
                        break;
                    }
            }
        }
    }

}
