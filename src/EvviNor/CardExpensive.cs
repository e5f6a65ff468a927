/*
 * Sells up to three cards the player has none of, priced by level, and restocks once per in-game
 * day when the panel is enabled. On a new day, OnEnable compares lastOpenDay with
 * cardController.CurrentDay, clears the card buttons and rebuilds them through GetUnGotCard,
 * BuildList and BuildSingle. Clicking a card button stores its price and card in currentCost and
 * currentCard and reveals buyBtn. BuyClicked then spends the money and grants the card.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EvviNor
{
    public class CardExpensive : BaseNPC {
        public List<Button> butotnList;
        public int currentCost;
        public CK_Card currentCard;
        public Button buyBtn;
        public GameObject currentChooseGo;
        public Text sayText;
        public int lastOpenDay;
        
        public List<Image> chooseImageList; 
        public string defaultSayString;

        private void Awake()
        {
            // Awake hides BaseNPC.Awake, so base.Awake is called to keep the cardController
            // lookup.
            base.Awake();
            defaultSayString = "出售《蛋生少女骑士团》\n稀有卡片！\n小本生意，童叟无欺，\n手快有收手慢无了哈！";
        }

        // Use this for initialization
        void Start () {
            base.Start();

            buyBtn.onClick.AddListener(BuyClicked);

            // Setting -1 before calling OnEnable makes it rebuild the stock here, whatever the
            // earlier enable (which Unity runs before Start) did.
            lastOpenDay = -1;

            buyBtn.gameObject.SetActive(false);
            OnEnable();
	}

        private void OnEnable()
        {
            if (lastOpenDay != cardController.CurrentDay)
            {
                // Old listeners are removed before the rebuild, because BuildSingle adds a fresh
                // one to each button every day and they would otherwise stack.
                butotnList.ForEach(x => x.onClick.RemoveAllListeners());
                butotnList.ForEach(x => x.gameObject.SetActive(false));
                chooseImageList.ForEach(x => x.gameObject.SetActive(true));
                
                GetUnGotCard();
                lastOpenDay = cardController.CurrentDay;
            }
        }

        private void GetUnGotCard()
        {
            // temp list copy from cards
            List<CK_Card> tmpList = new List<CK_Card>();
            for (int i=0;i < cardController.cards.Length;i++)
            {
                tmpList.Add(cardController.cards[i]);
            }
            // finding the undergot list
            List<CK_Card> undergotList = tmpList.FindAll(x=>x.count==0);

            // 乱序
           undergotList.Shuffle();

            BuildList(undergotList);
        }

        private void BuildList(List<CK_Card> cardList)
        {
            // 售卖数量不得大于3
            int sellNum;
            // Example: two unowned cards give sellNum 2, so only the first two buttons show; with
            // none, the buttons stay hidden as OnEnable left them.
            if (cardList.Count >= 3)
            {
                sellNum = 3;
            }
            else
            {
                sellNum = cardList.Count;
            }
            // 如果没有卡片，则不更新table
            if (sellNum == 0)
            {
                return;
            }
            print($"@@@@ the value sellNum is : {sellNum} ");
            butotnList.ForEach(x => x.gameObject.SetActive(false));
                
            for(int i = 0; i < sellNum; i++)
            {
                BuildSingle(cardList[i], i);
                butotnList[i].gameObject.SetActive(true);
            }
            
        }

        private void BuildSingle( CK_Card card,int index)
        {
            var tmpBtn = butotnList[index];
            // 设置图片

            tmpBtn.GetComponent<Image>().sprite = card.image;


            // 确定价格 : 按等级
            string cardLevel = cardController.GetCardLevel(card.index);
            // 使用临时变量贮存
            int tmpMoney = 0;
            // Prices are S 60, A 40, B 30 and C 20; any other level yields 0.
            switch (cardLevel)
            {
                case "S":
                    tmpMoney = 60;
                    break;
                case "A":
                    tmpMoney = 40;
                    break;
                case "B":
                    tmpMoney = 30;
                    break;
                case "C":
                    tmpMoney = 20;
                    break;
                default:
                    break;
            }
            // 设置价格
            tmpBtn.gameObject.GetComponentInChildren<Text>().text = cardController.GetMoneyFormat( tmpMoney);
            // 注册Btn事件

            tmpBtn.onClick.AddListener(()=> { ChooseThisCard(tmpMoney,card,tmpBtn); });
            

        }

        private void ChooseThisCard(int inMoney,CK_Card card,Button tmpBtn)
        {
            currentCost = inMoney;
            currentCard = card;
            print( $"@@@@ the value index is : {butotnList.IndexOf(tmpBtn)} ");
            // 显示选中标记
            currentChooseGo = chooseImageList[butotnList.IndexOf(tmpBtn)].gameObject;

            chooseImageList.ForEach(x=> { x.enabled = false; });
            // 第一次修改显示
            chooseImageList[butotnList.IndexOf(tmpBtn)].enabled = true;
            // 显示购买按钮
            buyBtn.gameObject.SetActive(true);
        }

        private void BuyClicked()
        {
            // A successful purchase hides the chosen slot's marker and the buy button; when money
            // is short, only the message changes.
            if (cardController.moneyLeft >= currentCost)
            {
                cardController.moneyLeft -= currentCost;
                cardController.GetCard(currentCard.index,1);
                currentChooseGo.SetActive(false);
                buyBtn.gameObject.SetActive(false);
                StartCoroutine(ChangeSayString("真识货啊！\n还有需要的嘛？"));

                return;
            }

            print("没钱");
            StartCoroutine(ChangeSayString("你的钱不够啊小同学~"));

        }

        /// <summary>
        /// Shows inStr for two seconds, then restores defaultSayString.
        /// </summary>
        IEnumerator ChangeSayString(string inStr)
        {
            sayText.text = inStr;
            yield return new WaitForSeconds(2);
            sayText.text = defaultSayString;
        }
    }
}
