/*
 * Holds the player's persistent state and runs shooting, with per-weapon arrays indexed by weapon
 * 0, 1 and 2 to match CurrentWeapon. Each frame, Update turns mouse input into IsShooting, refills
 * drained weapons and the shield, and shows the weapon buttons. FixedUpdate counts down cooldowns
 * and, when firing is allowed, shoots through PlayerOneShot and spends energy. The HP, shield,
 * money and mission properties copy every change into their UI elements, so assignments should go
 * through them rather than the fields. Events switch weapons, add a level's reward on BATTLE_WIN
 * and apply a newly loaded level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Shoot
{
    //返回值是否为0的标识
    public class ShootInt : Object
    {
        public int temp = 0;
        public static int GetShootInt(ShootInt tempInt)
        {
            return tempInt.temp;
        }
    }
    public class PlayerManager : MonoBehaviour, IListener
    {
        //玩家的全局变量

        private static PlayerManager instance;

        /// <summary>
        /// Seconds left before each weapon may fire again; FixedUpdate counts them down.
        /// </summary>
        [HideInInspector]
        private float[] shootCooldown = new float[3];         //射击速率计时
        public int[] bulletLevel;
        public float[] bulletSpeed;  //生成子弹速度矩阵
        public float[] shootRate;            //射击速率  shootRate
        public float[] shootRateRatio;

        public float[] shootRateBase;
        public float[] energyCost, energy;
        public float[] attack, attackRatio, attackBase;
        public float[] maxEnergy, maxEnergyRatio, maxEnergyBase, reloadSpeed, reloadSpeedRatio, reloadSpeedBase; //枪械的弹药，弹药恢复速度
        public Object[] bullets;                                    //子弹
        public Sprite[] bullet0, bullet1;
        public Object mathBoom;
        public Sprite[] bullet2;
                //爆炸Prefabs
        public Object[] explosionLvl1, explosionLvl2, explosionLvl3;

        public float playerHp, maxHp, maxHpRatio;
        public float shield, maxShield, shieldRecover;





        [SerializeField]
        private bool isShooting = false;
        private int currentWeapon = 0;

        public Slider playerHpSlider;
        public Slider playerShieldSlider;

        public Button[] leftBtns; //从左到右分别是黄色、绿色、红色按钮
        [SerializeField]
        public int money = 0;
        public Text moneyText;
        public int mission = 0;
        public Text missionText;

        public bool[] bulletEnabled;

        private Vector3 targetPoint;
        //控制玩家动画机
        private Animator animator;
        //控制子弹生成点
        private Transform bulletBirthPoint;

        public FMODUnity.StudioEventEmitter eng_shoot_fmod;

        public static PlayerManager Instance
        {
            get { return instance; }
            // Assignments through the property are discarded; Awake sets the instance.
            set { return; }
        }
        void Awake()
        {
            // A duplicate destroys its whole GameObject, so the player kept alive by
            // DontDestroyOnLoad from an earlier scene stays the only one.
            if (instance == null)
            {
                instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                DestroyImmediate(gameObject);
            }


        }

        public float PlayerHp
        {
            get { return playerHp; }
            set
            {
                playerHp = value;
                playerHpSlider.value = value;

                // HP of zero or less is not kept: it refills to maxHp and posts BATTLE_FAIL, so 3
                // HP hit for 5 ends at maxHp with one failure event.
                if (value <= 0)
                {
                    playerHp = maxHp;
                    playerHpSlider.value = playerHp;
                    EventManager.Instance.PostNotification(EVENT_TYPE.BATTLE_FAIL, this);
                }
            }
        }
        public float MaxHp
        {
            get { return maxHp; }
            set
            {
                maxHp = value;
                playerHpSlider.maxValue = value;
            }
        }
        public float Shield
        {
            get { return shield; }
            set
            {
                shield = value;
                playerShieldSlider.value = value;
            }
        }
        public float MaxShield
        {
            get { return maxShield; }
            set
            {
                maxShield = value;
                playerShieldSlider.maxValue = value;
            }
        }

        public bool IsShooting
        {
            get { return isShooting; }
            set
            {
                isShooting = value;
                if (animator.GetBool("shooting") != value)
                {
                    animator.SetBool("shooting", value);
                }
            }
        }

        public int Money
        {
            get { return money; }
            set
            {
                money = value;
                moneyText.text = string.Format("{0}", Money);
            }
        }
        public int Mission
        {
            get { return mission; }
            set
            {
                mission = value;
                // Splits the level into tens and ones: 23 shows as 2-3.
                missionText.text = string.Format("{0}-{1}", value / 10, value - ((value / 10) * 10));
            }
        }

        public int CurrentWeapon
        {
            get { return currentWeapon; }
            set
            {
                // Only a real change plays the change trigger and swaps the background; weapons 0
                // to 2 each pick the matching bgSprites entry.
                if (value != currentWeapon)
                {
                    currentWeapon = value;
                    animator.SetTrigger("change");
                    switch (currentWeapon)
                    {
                        case 0:
                            bg.sprite = bgSprites[0];
                            break;
                        case 1:
                            bg.sprite = bgSprites[1];
                            break;
                        case 2:
                            bg.sprite = bgSprites[2];
                            break;
                        default:
                            break;
                    }
                }

            }
        }
        void OnEnable()
        {
            // Copies the inspector values into the base arrays; the loop runs over
            // reloadSpeedBase, so the other three arrays need at least its length.
            for (int i = 0; i < reloadSpeedBase.Length; i++)
            {
                reloadSpeedBase[i] = reloadSpeed[i];
                maxEnergyBase[i] = maxEnergy[i];
            }
        }


        // Use this for initialization
        void Start()
        {

            // Setting each maximum before its current value lets the sliders show the full value,
            // since a Slider clamps its value to its range.
            MaxHp = maxHp;
            PlayerHp = MaxHp;

            MaxShield = maxShield;
            Shield = shield;


            moneyText.text = string.Format("{0}", Money);

            Mission = mission;

            for (int i = 0; i < energy.Length; i++)
            {
                energy[i] = maxEnergy[i];
            }

            // The animator is fetched here, so IsShooting and CurrentWeapon must not be set before
            // Start runs.
            animator = gameObject.GetComponent<Animator>();
            // Bullets spawn at the first child of this object.
            bulletBirthPoint = gameObject.transform.GetChild(0);


            EventManager.Instance.AddListener(EVENT_TYPE.WEAPON_NORMAL, this);
            EventManager.Instance.AddListener(EVENT_TYPE.WEAPON_THROUGH, this);
            EventManager.Instance.AddListener(EVENT_TYPE.WEAPON_AOE, this);
            EventManager.Instance.AddListener(EVENT_TYPE.BATTLE_WIN, this);
            EventManager.Instance.AddListener(EVENT_TYPE.FINISH_LOAD_NEXT_LEVEL, this);
        }

        // Update is called once per frame
        void Update()
        {

            if (Input.GetMouseButton(0))
            {

                //发射子弹于鼠标点击的方向

                targetPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                // A zero-direction ray returns the collider under the pointer.
                RaycastHit2D hit = Physics2D.Raycast(new Vector2(targetPoint.x, targetPoint.y), Vector2.zero);
                if (hit.collider != null)
                {
                    // Target areas and enemies start firing, bullets and the player keep the
                    // current state, and any other collider stops it; a click on no collider
                    // changes nothing.
                    if (hit.collider.CompareTag("Shoot_targetArea") || hit.collider.CompareTag("Shoot_Enemy"))
                    {
                        IsShooting = true;
                    }
                    else if (hit.collider.CompareTag("Shoot_Bullet") || hit.collider.CompareTag("Player"))
                    {

                    }
                    else
                    {
                        IsShooting = false;
                    }
                }

            }

            if (Input.GetMouseButtonUp(0))
            {
                IsShooting = false;
            }



            // Only a drained weapon refills, and it becomes usable again only when full: with
            // reloadSpeed 2 and maxEnergy 10, refilling from 0 takes 5 seconds.
            for (int i = 0; i < bulletEnabled.Length; i++)
            {
                if (!bulletEnabled[i])
                {
                    energy[i] += reloadSpeed[i] * Time.deltaTime;
                    if (energy[i] >= maxEnergy[i])
                    {
                        bulletEnabled[i] = true;
                    }
                }
            }

            //恢复护盾
            if (Shield < MaxShield)
            {
                Shield += (shieldRecover * Time.deltaTime);
            }

            // Toggles one button per bullet level except the last, shown while that level is above
            // 0; leftBtns needs bulletLevel.Length - 1 entries.
            for (int i = 0; i < bulletLevel.Length - 1; i++)
            {
                leftBtns[i].gameObject.SetActive(bulletLevel[i] > 0 ? true : false);
            }

        }

        public Image bg;
        public Sprite[] bgSprites;

        void FixedUpdate()
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so cooldowns drop by that
            // amount each physics tick.
            for (int i = 0; i < shootCooldown.Length; i++)
            {
                if (shootCooldown[i] > 0)
                {
                    shootCooldown[i] -= Time.deltaTime;
                }

            }
            if (IsShooting && shootCooldown[CurrentWeapon] <= 0 && bulletEnabled[CurrentWeapon])
            {
                PlayerOneShot();
                

                energy[CurrentWeapon] -= energyCost[CurrentWeapon];

                // A weapon locks once its remaining energy cannot pay for another shot: with 10
                // energy and cost 3 it fires three times (leaving 7, 4, 1), then drops to 0 until
                // Update refills it.
                if (energy[CurrentWeapon] < energyCost[CurrentWeapon])
                {
                    print("能量耗尽");
                    bulletEnabled[CurrentWeapon] = false;
                    energy[CurrentWeapon] = 0;
                }
            }
        }

        public void OnEvent(EVENT_TYPE eventType, Component sender, Object param = null)
        {

            switch (eventType)
            {
                default:
                    break;
                case EVENT_TYPE.WEAPON_NORMAL:
                    animator.SetFloat("weapon", 0);
                    CurrentWeapon = 0;

                    break;
                case EVENT_TYPE.WEAPON_THROUGH:
                    animator.SetFloat("weapon", 0.5f);
                    CurrentWeapon = 1;

                    break;
                case EVENT_TYPE.WEAPON_AOE:
                    print("a");
                    animator.SetFloat("weapon", 1);
                    CurrentWeapon = 2;

                    break;
                case EVENT_TYPE.BATTLE_WIN:

                    // BATTLE_WIN and FINISH_LOAD_NEXT_LEVEL are expected to carry a
                    // PassLevelConfig, as LevelController sends.
                    Money += ((PassLevelConfig)param).config.getMoney;
                    break;
                case EVENT_TYPE.FINISH_LOAD_NEXT_LEVEL:
                    LoadNextLevelFinish((PassLevelConfig)param);
                    break;
            }

        }

        //完成进入下一关的内容
        public void LoadNextLevelFinish(PassLevelConfig param)
        {
            LevelScriptObject tempConfig = param.config;
            Mission = tempConfig.index;

            // Entering level 21 or 31 restores full HP.
            if (tempConfig.index == 21 || tempConfig.index == 31)       //准备新Boss
            {
                PlayerHp = MaxHp;
            }
        }

        //发射子弹
        public void PlayerOneShot()
        {
            if (IsShooting)
            {

                // Parented to the birth point with worldPositionStays false, so the bullet starts
                // at its local origin and moves with it.
                GameObject newBullet = Instantiate(bullets[CurrentWeapon], bulletBirthPoint, false) as GameObject;

                switch (CurrentWeapon)
                {
                    case 0:
                        eng_shoot_fmod.Play();
                        newBullet.GetComponent<BulletManager>().bulletType = BulletType.Normal;
                        newBullet.gameObject.GetComponent<SpriteRenderer>().sprite = bullet0[Random.Range(0, bullet0.Length)];
                        break;
                    case 1:
                        // The through weapon also spawns a mathBoom effect aimed like the bullet
                        // and posts CAMERA_PUNCH.
                        GameObject boom = Instantiate(mathBoom, bulletBirthPoint, false) as GameObject;
                        float boomAngle = Mathf.Atan((targetPoint.x - bulletBirthPoint.position.x) / (targetPoint.y - bulletBirthPoint.position.y)) * Mathf.Rad2Deg;
                        boom.gameObject.transform.rotation = Quaternion.Euler(0, 0, (-boomAngle));

                        newBullet.GetComponent<BulletManager>().bulletType = BulletType.Through;
                        newBullet.gameObject.GetComponent<SpriteRenderer>().sprite = bullet1[Random.Range(0, bullet1.Length)];

                        EventManager.Instance.PostNotification(EVENT_TYPE.CAMERA_PUNCH, this);

                        break;
                    case 2:
                        newBullet.GetComponent<BulletManager>().bulletType = BulletType.AOE;
                        newBullet.gameObject.GetComponent<SpriteRenderer>().sprite = bullet2[Random.Range(0, bullet2.Length)];
                        break;
                    default:
                        break;
                }
                newBullet.GetComponent<BulletManager>().targetPoint = targetPoint;
                newBullet.GetComponent<BulletManager>().speed = bulletSpeed[CurrentWeapon];
                newBullet.GetComponent<BulletManager>().level = bulletLevel[CurrentWeapon];
                newBullet.GetComponent<BulletManager>().attack = attack[CurrentWeapon];

                // Angle from vertical via atan(dx/dy): a target 1 right and 1 above the birth
                // point gives 45 degrees, applied as -45 about Z, a clockwise turn toward it; a
                // target straight above gives 0.
                float Angle = Mathf.Atan((targetPoint.x - bulletBirthPoint.position.x) / (targetPoint.y - bulletBirthPoint.position.y)) * Mathf.Rad2Deg;
                newBullet.transform.rotation = Quaternion.Euler(0, 0, -Angle);
                // The cooldown restarts at this weapon's shootRate seconds.
                shootCooldown[CurrentWeapon] = shootRate[CurrentWeapon];
            }
        }

        //下一个场景

        public void ReloadScene()
        {
            PlayMakerFSM.BroadcastEvent("global/enterScene");
            PlayerPrefs.SetInt("reload_scene", 13);
            // Reactivates the UI controller if it exists, then the enemy generator and the player,
            // then loads build index 0.
            if (Update_UI_Ctrl.Instance != null)
                Update_UI_Ctrl.Instance.gameObject.SetActive(true);
            EnemyGenerator.Instance.gameObject.SetActive(true);
            PlayerManager.Instance.gameObject.SetActive(true);
            SceneManager.LoadScene(0);
        }



    }
}
