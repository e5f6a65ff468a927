/*
 * Runs one enemy, boss, shadow or enemy bullet. It moves down its own axis, keeps an HP bar scaled
 * to hp / maxHp, and takes damage from player bullets and explosions. On touching the player it
 * damages the shield first and then the player's HP. When HP runs out it posts BOSS_DEAD,
 * ENEMY_DEAD or SHADOW_DEAD, and enemy bullets simply destroy themselves. Ranged enemies fire
 * copies of enemyBullet on a timer. In mission 23 the boss hides at half HP to start the
 * EnemyGenerator shadow phase and returns on SHADOW_ALL_DEAD. In mission 33 the boss holds its
 * height and summons four waves at falling HP thresholds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Shoot
{
    public class EnemyManager : MonoBehaviour, IListener
    {

        [Header("生命值")]
        public float hp;
        private float maxHp;
        public GameObject hpSlider;
        public GameObject[] hpSliderFriends;
        Vector3 startSliderScale;
        /// <summary>
        /// The setter acts only when the value changes. It scales the bar's x by value / maxHp, so
        /// maxHp 100 and HP 25 gives a quarter width, and at 0 or below the width is 0. Writing the
        /// hp field directly skips all of this.
        /// </summary>
        public float HP
        {
            get => hp;
            set
            {
                if (hp != value)
                {
                    hp = value;
                    if (hp <= 0)
                    {
                        hpSlider.transform.localScale = new Vector3(0, startSliderScale.y, startSliderScale.z);
                    }
                    else
                    {
                            hpSlider.transform.localScale = new Vector3(startSliderScale.x * (value / maxHp),
                            startSliderScale.y, startSliderScale.z);
                        }
                }
            }
        }

        [Header("移动速度")]
        public float moveSpeed;
        [Header("攻击力")]
        public float attack;
        [Header("是否是Boss")]
        public bool isBoss;
        [Header("是否是子弹")]
        public bool isBullet;
        [Header("远程攻击能力")]
        public bool isFar;
        public Transform bulletBirthPoint;
        public float bulletHp;
        public float frequency;
        public float bulletSpeed;
        public float bulletAttack;
        public Object enemyBullet;
        public int bulletIdx;
        private float freqTemp;
        public FMODUnity.StudioEventEmitter enemyHit;
        public FMODUnity.StudioEventEmitter playerHit;

        private bool isDying;
        /// <summary>
        /// Setting this to true hides the bar and its companion objects. Update sets it once, the
        /// first time HP is found at or below 0, and it also stops further hits.
        /// </summary>
        private bool IsDying
        {
            get => isDying;
            set
            {
                isDying = value;
                if (isDying)
                {
                    hpSlider.SetActive(false);
                    foreach (GameObject obj in hpSliderFriends)
                    {
                        obj.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// A shadow reports SHADOW_DEAD instead of ENEMY_DEAD or BOSS_DEAD. The mission 33 summons
        /// set this flag on every enemy they create.
        /// </summary>
        public bool isShadow;
        /// <summary>
        /// Makes sure the mission 23 shadow phase starts only once.
        /// </summary>
        private bool shadowStart = false;

        public Transform callPointParent;
        public Transform[] callPoints;

        /// <summary>
        /// One flag per summon wave in mission 33, so each wave spawns only once.
        /// </summary>
        bool[] isCallEnd = new bool[4];

        public bool IsBoss
        {
            get => isBoss;
            set => isBoss = value;
        }

        private Animator animator;

        private void Awake()
        {
            // The bar's original scale is stored before any HP change, because the HP setter
            // scales from it.
            startSliderScale = hpSlider.transform.localScale;
            // maxHp is taken from HP once, when the object wakes, so the HP must be set before it
            // is first enabled; the mission 23 boss keeps it when it hides and comes back.
            maxHp = HP;
            if (isFar)
            {
                // Starting the timer at frequency delays the first shot by one full period.
                freqTemp = frequency;
            }
        }

        // Start is called before the first frame update
        void Start()
        {
            // Only the boss of mission 23 listens for all shadows being dead.
            if (isBoss && PlayerManager.Instance.mission == 23)
            {
                EventManager.Instance.AddListener(EVENT_TYPE.SHADOW_ALL_DEAD, this);
            }
            animator = gameObject.GetComponent<Animator>();
            EventManager.Instance.AddListener(EVENT_TYPE.ENEMY_DAMAGED, this);
            EventManager.Instance.AddListener(EVENT_TYPE.BATTLE_FAIL, this);
        }

        // Update is called once per frame
        void Update()
        {
            // This runs on every frame while HP is 0 or less. IsDying limits the death event to
            // one post. Non-bullets get the dead trigger on every frame; bullets are destroyed and
            // post nothing.
            if (HP <= 0 )
            {
                if (!IsDying && !isBullet)
                {
                    if (!isShadow)
                    {
                        EventManager.Instance.PostNotification(isBoss ? EVENT_TYPE.BOSS_DEAD : EVENT_TYPE.ENEMY_DEAD, this);
                    }
                    else
                    {
                        EventManager.Instance.PostNotification(EVENT_TYPE.SHADOW_DEAD, this);
                        print("bbb");
                    }
                    IsDying = true;

                }
                if (!isBullet)
                {
                    animator.SetTrigger("dead");
                }
                else
                {
                    Destroy(gameObject);
                }
            }
            if (!isBullet)
            {
                if (HP > 0)
                {
                    // The bar is hidden at full HP and shown once the enemy is damaged. Enemies
                    // move only while alive, but bullets always move at bulletSpeed.
                    hpSlider.SetActive(HP == maxHp ? false : true);
                    for (int i = 0; i < hpSliderFriends.Length; i++)
                    {
                        hpSliderFriends[i].SetActive(HP == maxHp ? false : true);
                    }
                    transform.Translate(Vector3.down * Time.deltaTime * moveSpeed, Space.Self);
                }
            }
            else
            {
                transform.Translate(Vector3.down * Time.deltaTime * bulletSpeed, Space.Self);
            }

            if (isFar)
            {
                freqTemp -= Time.deltaTime;
                if (freqTemp <= 0)
                {
                    FarAttack();
                    freqTemp = frequency;
                }
            }
            // At half HP the boss posts SHADOW_START, so the generator spawns shadows at its
            // height, and then deactivates itself. Update stops until SHADOW_ALL_DEAD turns it
            // back on.
            if (IsBoss && PlayerManager.Instance.Mission == 23)
            {
                if (HP <= maxHp * 0.5 && !shadowStart)
                {
                    shadowStart = true;
                    EventManager.Instance.PostNotification(EVENT_TYPE.SHADOW_START, this);
                        gameObject.SetActive(false);
                }

            }
            // Both tests write moveSpeed and the second runs last. So the speed is 0 only when y
            // <= 1.3 and HP is at least half of maxHp, and 0.1 otherwise.
            if (IsBoss && PlayerManager.Instance.mission == 33)
            {
                if (transform.position.y <= 1.5 && HP >= maxHp * 0.75f)
                {
                    moveSpeed = 0;
                }
                else
                {
                    moveSpeed = 0.1f;
                }
                if (transform.position.y <= 1.3 && HP >= maxHp * 0.5f)
                {
                    moveSpeed = 0;
                }
                else
                {
                    moveSpeed = 0.1f;
                }
                        // Keeps the summon points 0.87 above the boss as it moves.
                        callPointParent.position = transform.position + new Vector3(0, 0.87f, 0);
                // The else-if chain spawns at most one wave per frame, at 95, 85, 65 and 45
                // percent of maxHp. Example: maxHp 1000 drops to 600 in one hit. Waves 0, 1 and 2
                // then spawn on three consecutive frames.
                if (HP <= maxHp * 0.95 && !isCallEnd[0])
                {
                    isCallEnd[0] = true;

                    for (int i = 0; i < callPoints.Length; i++)
                    {
                        // Random.Range with int bounds leaves out the upper bound: indices 3 to 5
                        // here, 0 to 2 for the last wave. They are marked as shadows, so they do
                        // not post ENEMY_DEAD.
                        GameObject obj = Instantiate(EnemyGenerator.Instance.enemies[Random.Range(3, 6)], callPointParent,false) as GameObject;
                        obj.GetComponent<EnemyManager>().isShadow = true;
                        obj.transform.position = callPoints[i].position;
                    }
                }
                else if (HP <= maxHp * 0.85 && !isCallEnd[1])
                {
                    isCallEnd[1] = true;

                    for (int i = 0; i < callPoints.Length; i++)
                    {
                        GameObject obj =Instantiate( EnemyGenerator.Instance.enemies[Random.Range(3, 6)], callPointParent,false) as GameObject;
                        obj.GetComponent<EnemyManager>().isShadow = true;
                        obj.transform.position = callPoints[i].position;
                    }
                }
                else if (HP <= maxHp * 0.65 && !isCallEnd[2])
                {
                    isCallEnd[2] = true;

                    for (int i = 0; i < callPoints.Length; i++)
                    {
                        GameObject obj = Instantiate(EnemyGenerator.Instance.enemies[Random.Range(3, 6)], callPointParent,false) as GameObject;
                        obj.GetComponent<EnemyManager>().isShadow = true;
                        obj.transform.position = callPoints[i].position;

                    }
                }
                else if (HP <= maxHp * 0.45 && !isCallEnd[3])
                {
                    isCallEnd[3] = true;

                    for (int i = 0; i < callPoints.Length; i++)
                    {
                        GameObject obj = Instantiate(EnemyGenerator.Instance.enemies[Random.Range(0, 3)], callPointParent,false) as GameObject;
                        obj.GetComponent<EnemyManager>().isShadow = true;
                        obj.transform.position = callPoints[i].position;
                    }
                }
            }
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            // Explosions deal damage with no hit animation. AOE bullets are skipped here because
            // their damage comes from the explosion they spawn.
            if (!IsDying)
            {
                if (collision.CompareTag("Shoot_Explosion"))
                {

                    HP -= collision.GetComponent<ExplosionManager>().attack;
                }
                else if (collision.CompareTag("Shoot_Bullet") && collision.GetComponent<BulletManager>().bulletType != BulletType.AOE)
                {

                        HP -= collision.GetComponent<BulletManager>().attack;
                        animator.SetTrigger("hit");
                        enemyHit.Play();
                    
                }
            }

            // The shield absorbs damage first. With shield 3 and attack 5, the player loses 2 HP
            // and the shield drops to 0. A non-boss dies on contact; because IsDying is still
            // false, Update then posts its death event on the next frame.
            if (!IsDying && collision.CompareTag("Player"))
            {
                playerHit.Play();
                if (PlayerManager.Instance.Shield >= attack)
                {
                    PlayerManager.Instance.Shield -= attack;
                }
                else
                {
                    PlayerManager.Instance.PlayerHp -= (attack - PlayerManager.Instance.Shield);
                    PlayerManager.Instance.Shield = 0;
                }
                if (!isBoss)
                {
                    HP = 0;
                    hpSlider.SetActive(false);
                    for (int i = 0; i < hpSliderFriends.Length; i++)
                    {
                        hpSliderFriends[i].SetActive(false);
                    }
                    animator.SetTrigger("dead");
                }

            }
        }

        private void OnTriggerExit2D(Collider2D collision)
        {
            if (collision.CompareTag("Shoot_Explosion"))
            {

            }
        }

        #region PublicMethod

        public void OnEvent(EVENT_TYPE eventType, Component sender, Object param = null)
        {
            switch (eventType)
            {
                // Stops the enemy and plays its death animation, without changing HP or posting a
                // death event.
                case EVENT_TYPE.BATTLE_FAIL:
                    {
                        moveSpeed = 0;
                        animator.SetTrigger("dead");
                        break;
                    }
                // The listener is still called while the object is inactive. The boss reappears at
                // x 0 and the last shadow's y, and moves 0.1 faster each time this event arrives.
                case EVENT_TYPE.SHADOW_ALL_DEAD:
                    {
                        transform.position = new Vector3(0, EnemyGenerator.Instance.shadowDeadPoint.y, 0);
                        moveSpeed += 0.1f;
                        gameObject.SetActive(true);
                        break;
                    }
            }
        }

        public void FarAttack()
        {
            GameObject obj = Instantiate(enemyBullet, bulletBirthPoint, false) as GameObject;
            // Created under bulletBirthPoint, then moved to the enemy's position. The bullet's HP
            // is set after its Awake has run, so its maxHp may not match bulletHp.
            obj.transform.position = transform.position;
            // All three values are written to the new object's EnemyManager, so the enemyBullet
            // prefab needs one.
            obj.GetComponent<EnemyManager>().HP = bulletHp;
            obj.GetComponent<EnemyManager>().attack = bulletAttack;
            obj.GetComponent<EnemyManager>().bulletSpeed = bulletSpeed;
        }
        #endregion
    }

}
