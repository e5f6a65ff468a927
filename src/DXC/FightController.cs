/*
 * Runs a turn-based fight between the player and one enemy. Awake wires the buttons and finds the
 * sliders, the player's DXCPlayerData and the child CardController; each enable resets the panel,
 * and Init loads the enemy to fight. Attack plays one round in AttackCor, writing damage through
 * the EnemyHp and PlayerHp setters, which clamp at zero and refresh sliders and text. A kill
 * starts SuccessCor, which posts BATTLE_SUCCESS, pays gold, calls the enemy's Dead and hides the
 * panel; a player death shows the fail panel, whose button reloads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using System.Collections;
using UnityEngine.SceneManagement;
using FMODUnity;

namespace DXC
{
    public class FightController : MonoBehaviour
    {
        [Header("UI")]
        public Button attackBtn;
        public Button leaveBtn;

        [Header("Player")]
        public GameObject playerGo;
        private Slider playerSlider;
        public Text playerHpText;
        public Text playerAttackText;
        public GameObject playerWinGo;

        [Header("Enemy")]
        public GameObject enemyGo;
        public Slider enemySlider;
        public Text enemyHpText;
        public Image enemyImage;
        public Text enemyAttackText;
        public Text enemyName;

        [Header("success and fail")]
        public GameObject suceessGo;
        public GameObject failGo;
        public Button failBtn;

        [Header("Audio")]
        public StudioEventEmitter successSound;
        public StudioEventEmitter failSound;
        public StudioEventEmitter attackSound;
        public StudioEventEmitter quitBtnSound;
        public StudioEventEmitter attackBtnSound;

        [Header("Data")]
        public UIController father;
        private EnemyBase currentEnemy;
        private DXCPlayerData playerData;
        public int addAttack = 0;
        public bool isEnemyDead = false;
        /// <summary>
        /// Reading returns the enemy's attack; writing ignores the given value and only refreshes
        /// the label from currentEnemy.attack.
        /// </summary>
        public int EnemyAttack { get => currentEnemy.attack; 
            set {enemyAttackText.text = currentEnemy.attack.ToString();} }
        /// <summary>
        /// The setter also ignores its value: it shows the card bonus plus the player's base
        /// attack, so OnEnable's AddAttack = 0 only refreshes the label.
        /// </summary>
        public int AddAttack { get => cardController.AddAttack(); 
            set {playerAttackText.text = (cardController.AddAttack() + playerData.attack).ToString();} }
        public int EnemyHp { get => currentEnemy.currentHp; 
            set { 
                // Negative results clamp to 0: 3 HP hit for 5 stores 0 and shows 0/maxHp.
                currentEnemy.currentHp = value < 0 ? 0 : value; 
            enemySlider.value = currentEnemy.currentHp;
            enemyHpText.text = currentEnemy.currentHp.ToString() + "/" + currentEnemy.maxHp.ToString();
            // Any write that leaves the enemy at 0 calls TriggerSuccess, including Init with an
            // enemy already at 0.
            if (currentEnemy.currentHp <= 0)
            {
                //敌人死亡
                isEnemyDead = true;
                TriggerSuccess();
            }
            } } 

        /// <summary>
        /// The getter and death check read playerData.HP, while the slider and text read currentHp
        /// and maxHp, so the display depends on DXCPlayerData keeping those in step.
        /// </summary>
        public int PlayerHp { get => playerData.HP; set { 
            playerData.HP = value < 0 ? 0 : value; 
            playerSlider.value = playerData.currentHp;
            playerHpText.text = playerData.currentHp.ToString() + "/" + playerData.maxHp.ToString();
            // 戦死処理
            if (playerData.HP <= 0)
            {
                Fail();
            }
            } }

        private CardController cardController;

        private void Fail()
        {
            failSound.Play();
            failGo.SetActive(true);
        }

        private void Restart()
        {
            PlayMakerFSM.BroadcastEvent("global/gameOver");
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }

        private void Awake()
        {
            // father must be assigned in the inspector before Awake, since the player data comes
            // from its playerGo.
            playerData = father.playerGo.GetComponent<DXCPlayerData>();
            playerSlider = playerGo.GetComponentInChildren<Slider>();
            // Replaces whatever enemySlider and enemyImage held from the inspector with the
            // components found on enemyGo.
            enemySlider = enemyGo.GetComponentInChildren<Slider>();
            enemyImage = enemyGo.GetComponent<Image>();
            attackBtn.onClick.AddListener(Attack);
            leaveBtn.onClick.AddListener(Exit);
            cardController = GetComponentInChildren<CardController>();
            cardController.father = this;
            failBtn.onClick.AddListener(Restart);
        }

        private void OnEnable()
        {

            suceessGo.SetActive(false);
            failGo.SetActive(false);
            isEnemyDead = false;
            playerSlider.maxValue = playerData.maxHp;
            PlayerHp = playerData.currentHp;
            AddAttack = 0;
            attackBtn.gameObject.SetActive(true);
            leaveBtn.gameObject.SetActive(true);
        }

        private void OnDisable()
        {
            ShowPlayerSuccess(false);
        }

        public void ShowPlayerSuccess(bool isShow = true)
        {
            playerGo.SetActive(!isShow);
            enemyGo.SetActive(!isShow);
            playerWinGo.SetActive(isShow);
        }

        private void Start()
        {
        }

        public void Init(EnemyBase enemy)
        {
            //初始化当前正在打的敌人
            this.currentEnemy = enemy;
            //更新当前显示的图像
            this.enemyImage.sprite = enemy.showImage.sprite;
            //初始化血条
            enemySlider.maxValue = currentEnemy.maxHp;
            EnemyHp = currentEnemy.currentHp;
            //设置攻击力
            enemyAttackText.text = currentEnemy.attack.ToString();
            enemyName.text = currentEnemy.monsterName;

        }

        public void TriggerSuccess()
        {
            StartCoroutine(SuccessCor());
        }

        IEnumerator SuccessCor()
        {
            // Counting from the killing blow: 0.7 s later the fighters give way to the win image,
            // 0.7 s after that the success panel shows and rewards are paid, and 1.5 s later the
            // panel hides.
            yield return new WaitForSeconds(0.7f);
            ShowPlayerSuccess(true);
            yield return new WaitForSeconds(0.7f);
            suceessGo.SetActive(true);
            successSound.Play();
            EventManager.Instance.PostNotification(EVENT_TYPE.BATTLE_SUCCESS, this);
            playerData.GOLD += currentEnemy.addGold;
            currentEnemy.Dead();

            yield return new WaitForSeconds(1.5f);
            // Disabling runs OnDisable, which shows the fighters again and hides the win image for
            // the next fight.
            gameObject.SetActive(false);
        }

        public void Exit()
        {
            quitBtnSound.Play();
            gameObject.SetActive(false);
        }

        public void Attack()
        {
            attackBtnSound.Play();
            // Once a round starts the leave button stays hidden for the rest of the fight; only
            // the next OnEnable shows it again.
            leaveBtn.gameObject.SetActive(false);
            StartCoroutine(AttackCor());
        }

        /// <summary>
        /// One round: the player steps 160 units forward and back in 0.4 s tweens with 0.5 s waits,
        /// then the enemy does the same if it is still alive. The attack button comes back only if
        /// both survive.
        /// </summary>
        IEnumerator AttackCor()
        {

            attackBtn.gameObject.SetActive(false);
            cardController.CanOperate = false;
            //玩家向前前进
            playerGo.transform.DOLocalMoveX(playerGo.transform.localPosition.x + 160, 0.4f);

            yield return new WaitForSeconds(0.5f);
            // Damage is base attack plus the card bonus: attack 10 with a bonus of 3 takes an
            // enemy from 20 HP to 7.
            attackSound.Play();
            //伤害敌人
            EnemyHp -= playerData.attack + AddAttack;

            //玩家收回
            playerGo.transform.DOLocalMoveX(playerGo.transform.localPosition.x - 160, 0.4f);
            yield return new WaitForSeconds(0.5f);
            cardController.CanOperate = true;
            cardController.SubDurance();

            //敌人没死开始攻击
            if (!isEnemyDead)
            {
                //敌人向前移动
                enemyGo.transform.DOLocalMoveX(enemyGo.transform.localPosition.x - 160, 0.4f);
                yield return new WaitForSeconds(0.5f);
                // The enemy deals its flat attack; the PlayerHp setter clamps the result and may
                // show the fail panel.
                attackSound.Play();
                //伤害玩家
                PlayerHp -= currentEnemy.attack;

                //敌人收回
                enemyGo.transform.DOLocalMoveX(enemyGo.transform.localPosition.x + 160, 0.4f);
                yield return new WaitForSeconds(0.5f);
                //玩家开始攻击
                attackBtn.gameObject.SetActive(playerData.HP > 0);
            }
        }
    }

}
