/*
 * Drives the level sequence of the shooting game and defines the payload classes sent with its
 * events. LevelController starts at level 11, builds a random spawn queue from that level's config
 * asset and announces it with FINISH_LOAD_NEXT_LEVEL. It then spawns one queued enemy per timed
 * interval through EnemyGenerator, followed by an optional boss. Each ENEMY_DEAD or BOSS_DEAD
 * counts toward the level total; reaching it posts BATTLE_WIN, or plays an ending on level 33.
 * NEW_LEVEL_ENTER advances to the next index, and spawning pauses while a level's dialogue runs
 * until EndDialogue resumes it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Shoot
{
    /// <summary>
    /// The payload classes derive from UnityEngine.Object so they fit the param argument of
    /// PostNotification; receivers cast param back to the type they expect.
    /// </summary>
    public class PassNPC : Object
    {
        public string passStr;
        public System.Action action;
        public PassNPC(string inStr, System.Action inAction)
        {
            passStr = inStr;
            action = inAction;
        }
    }

    public class PassString : Object
    {
        public string passStr;
        public PassString(string inStr)
        {
            passStr = inStr;
        }
    }

    //传递获得金币的数值
    public class GetItemPara : Object
    {
        public string itemName;
        public int itemValue;
        public GetItemPara(string _itemName)
        {
            itemName = _itemName;
            itemValue = 0;
        }
        public GetItemPara(string _itemName, int _v)
        {
            itemName = _itemName;
            itemValue = _v;
        }
    }

    //传递关卡数据
    public class PassLevelConfig : Object
    {
        public LevelScriptObject config;
        public PassLevelConfig(LevelScriptObject inObject)
        {
            config = inObject;
        }
    }
    
    public class LevelController : MonoBehaviour, IListener
    {
        /// <summary>
        /// Level IDs of queued regular enemies, consumed from the front as they spawn.
        /// </summary>
        public List<int> currentBuildEnemyList; //建造敌人的列表
        public float buildEnemyGap;

        public int enemyNum;
        public List<int> enemyCategory;
        /// <summary>
        /// 1-based boss ID taken from the config; 0 means the level has no boss or it has already
        /// spawned.
        /// </summary>
        public int bossIndex;
        /// <summary>
        /// Gates Update: spawning and the background choice only run while this is true.
        /// </summary>
        private bool isGeneration = false;
        private bool isBuildBoss;

        public float timer = 0;
        public float currentTimer;

        /// <summary>
        /// Deaths counted in the current level, compared with enemyNum to detect a win.
        /// </summary>
        public int hasDeadEnemy = 0;

        public List<LevelScriptObject> levelConfigList;
        public LevelScriptObject currentLevelScript;

        private List<int> levelIndexList;
        public int currentLevelIndex;
        public bool hasEnd;

        void Awake()
        {
            // Play order of levels; the tens digit picks the background group in Update, and the
            // Mission display shows them as tens-ones, such as 2-3 for 23.
            levelIndexList = new List<int> { 11, 12, 13, 21, 22, 23, 31, 32, 33 };

            PlayerPrefs.SetFloat("fmod_Global", 6);
        }

        void Start()
        {
            currentLevelIndex = 11;
            BuildLevelList();
            
            EventManager.Instance.AddListener(EVENT_TYPE.BOSS_DEAD, this);
            EventManager.Instance.AddListener(EVENT_TYPE.ENEMY_DEAD, this);
            EventManager.Instance.AddListener(EVENT_TYPE.NEW_LEVEL_ENTER, this);
            EventManager.Instance.AddListener(EVENT_TYPE.BATTLE_FAIL, this);
        }

        void Update()
        {
            if (!isGeneration)    //如果没有生成
            {
                return;
            }
            timer += Time.deltaTime;
            if (timer >= currentTimer)
            {
                // Boss IDs are stored 1-based, so bossIndex 2 spawns generator entry 1; clearing
                // it to 0 lets the empty-queue check below stop generation.
                if (isBuildBoss)    //如果是boss关
                {
                    EnemyGenerator.Instance.Generate(true, bossIndex - 1, 1);
                    bossIndex = 0;
                    isBuildBoss = false;
                }
                else
                {
                    //对列表中已经有的敌人生成， 生成后从列表中退去当前敌人
                    EnemyGenerator.Instance.Generate(false, currentBuildEnemyList[0], 1);
                    currentBuildEnemyList.RemoveAt(0);
                }
                timer = 0;                                              //清除计时器
                // Randomizes the next wait: with buildEnemyGap 2, the next spawn comes after 1.1
                // to 2.9 seconds.
                currentTimer = buildEnemyGap + Random.Range(-0.9f, 0.9f);                          //重置计时器

                // Once the queue is empty, a pending boss takes the next slot; otherwise spawning
                // ends.
                if (currentBuildEnemyList.Count <= 0)                   //如果建造完毕
                {
                    if (bossIndex != 0)                                     //还有boss
                    {
                        isBuildBoss = true;                                         //转换为boss建造关卡
                    }
                    else                                                                //没有boss
                    {
                        isGeneration = false;                               //停止生成敌人
                    }
                }
            }


            //修改背景
            if (currentLevelIndex == 11 || currentLevelIndex == 12 || currentLevelIndex == 13)
            {
                // These shootEmo writes run only while generating, because of the early return at
                // the top, so once an ending clears isGeneration the 4 or 5 it stored stays.
                PlayerPrefs.SetFloat("shootEmo", 1);
            }
            else if (currentLevelIndex == 21 || currentLevelIndex == 22 || currentLevelIndex == 23)
            {
                PlayerPrefs.SetFloat("shootEmo", 2);
            }
            else
            {
                PlayerPrefs.SetFloat("shootEmo", 3);
            }
            // Writes the level every frame, which refreshes the mission text through the Mission
            // setter.
            PlayerManager.Instance.Mission = currentLevelIndex;
        }

        void BuildLevelList()
        {
            currentBuildEnemyList = new List<int>();                                  //创建新的数列

            // Finds the config asset whose index matches; levelConfigList must hold one for every
            // index in levelIndexList.
            currentLevelScript = levelConfigList.Find(x => x.index == currentLevelIndex);       //获得等级配置脚本
            buildEnemyGap = currentLevelScript.buildEnemyGap;
            enemyCategory = currentLevelScript.enemyIndexList;
            bossIndex = currentLevelScript.bossIndex;
            isBuildBoss = false;

            if (bossIndex == 0)
            {
                enemyNum = currentLevelScript.enemyNum;         
            }
            else
            {
                // The kill target counts the boss too: 5 regular enemies plus a boss need 6
                // deaths.
                enemyNum = currentLevelScript.enemyNum + 1;         //建造boss关的小怪 数量变为一般为怪物数
            }

            // Queues enemyNum picks drawn uniformly, with repeats allowed, from the config's enemy
            // IDs.
            for (int i = 0; i < currentLevelScript.enemyNum; i++)                                                   //随机填满
            {
                int newRandom = enemyCategory[Random.Range(0, enemyCategory.Count)];
                currentBuildEnemyList.Add(newRandom);
            }

            ResetData();

            PassLevelConfig config = new PassLevelConfig(currentLevelScript);
            // PlayerManager listens for this to update the mission display and to heal before
            // levels 21 and 31.
            EventManager.Instance.PostNotification(EVENT_TYPE.FINISH_LOAD_NEXT_LEVEL, this, config);
        }

        void ResetData()
        {
            hasDeadEnemy = 0;
            // A level with an empty dialogue string starts spawning at once; otherwise spawning
            // waits for EndDialogue.
            if (currentLevelScript.dialogueString == "")
            {
                isGeneration = true;                                              //开始生成敌人

                return;
            }
            //还有剧情
            StartDialogue(currentLevelScript.dialogueString);
        }

        public void OnEvent(EVENT_TYPE eventType, Component sender, Object param = null)
        {
            switch (eventType)
            {
                // Regular and boss deaths count the same toward the level total.
                case EVENT_TYPE.BOSS_DEAD:
                    EnemyDead();
                    break;
                case EVENT_TYPE.ENEMY_DEAD:
                    EnemyDead();
                    break;
                case EVENT_TYPE.NEW_LEVEL_ENTER:
                    LoadNextLevel();
                    break;
                case EVENT_TYPE.BATTLE_FAIL:
                    FinalFail();
                    break;
                default:
                    break;
            }
        }

        //最后失败了
        public void FinalFail()
        {
            // Only level 33 reacts to a lost battle here, by starting the happy ending; on other
            // levels this does nothing.
            if (currentLevelScript.index == 33)
            {
                StartDialogue("study_happyEnd");
                PlayerPrefs.SetInt("hasFinishStudy", 1);
                PlayerPrefs.SetFloat("shootEmo", 5);
                isGeneration = false;
            }
        }

        public void EnemyDead()
        {
            print("receive enemy dead signal");
            hasDeadEnemy++;

            // Uses >= so the win fires on the death that reaches the target; on level 33 it starts
            // the sad ending and marks the study finished instead of posting BATTLE_WIN.
            if (hasDeadEnemy >= enemyNum)             //如果场上存在的敌人为0，那么判断为胜利
            {
                if (currentLevelScript.index != 33)
                {
                    PassLevelConfig config = new PassLevelConfig(currentLevelScript);
                    EventManager.Instance.PostNotification(EVENT_TYPE.BATTLE_WIN, this, config);
                }
                else
                {
                    StartDialogue("study_sadEnd"); //结局1
                    PlayerPrefs.SetInt("hasFinishStudy", 1);
                    PlayerPrefs.SetFloat("shootEmo", 4);
                }

                isGeneration = false;
            }


        }

        public void LoadNextLevel()
        {
            // For 13, FindIndex gives 2, so the next level is 21; an index missing from the list
            // gives -1, which restarts at 11; after 33 nothing happens.
            int nextIndex = levelIndexList.FindIndex(x => x == currentLevelIndex);
            nextIndex++;
            print(nextIndex);
            print(levelIndexList.Count);
            if (nextIndex < levelIndexList.Count)
            {
                currentLevelIndex = levelIndexList[nextIndex];
                BuildLevelList();
            }

        }

        public void StartDialogue(string dialogueName)
        {
            // Once an ending has started, every later dialogue request is ignored.
            if (hasEnd == true)
                return;
            PixelCrushers.DialogueSystem.DialogueManager.Instance.StartConversation(dialogueName);
            if (dialogueName == "study_sadEnd" || dialogueName == "study_happyEnd")
            {
                hasEnd = true;
            }
        }

        public void EndDialogue()
        {

            // Outside level 33, the end of a dialogue resumes spawning; on level 33 it hands over
            // to the SendSignal component on this object.
            if (currentLevelScript.index != 33)
            {
                isGeneration = true;
                return;
            }


            GetComponent<SendSignal>().SeeYouNextWeek("hasFinishStudy", "global/fadeWhite/forever");
        }
    }
}
