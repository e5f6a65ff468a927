/*
 * Runs a card trader with three daily slots, each offering one card either for money or for a set
 * of three cards the player owns. SetRandomSellings rolls the offered ids, their exchange sets
 * (through GetCardForExchange and RandomListFromCards) and their prices. SetSelectBox redraws the
 * panel for one slot, and BuyCard spends money or cards. DailyRefresh clears the sold flags and
 * arms isExchangeNpcRefreshed so the next OnEnable rerolls the stock. The selected slot, sellings,
 * costs, the exchange arrays and isSold are shared state, indexed by slot 0 to 2.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EvviNor
{
    public class CardBusiness : BaseNPC
    {

        /// <summary>
        /// Every card lookup and money change in this class goes through cardsBottle, which is
        /// assigned apart from BaseNPC.cardController.
        /// </summary>
        public CardsBottle cardsBottle;

        /// <summary>
        /// Card ids offered in slots 0 to 2; SetRandomSellings overwrites these defaults.
        /// </summary>
        public int[] sellings = new int[] { 0, 1, 2 };
        /// <summary>
        /// Price per slot, set by card level in SetRandomSellings; a level other than S, A, B or C
        /// leaves the slot's previous price.
        /// </summary>
        private int[] costs = new int[] { 25, 25, 25 };
        /// <summary>
        /// Ids of the three cards given up to trade for slot 0; exchangable2 and exchangable3 serve
        /// slots 1 and 2.
        /// </summary>
        public int[] exchangable1 = new int[] { 0, 1, 2 };
        public int[] exchangable2 = new int[] { 0, 1, 2 };
        public int[] exchangable3 = new int[] { 0, 1, 2 };
        /// <summary>
        /// Per-slot flag set by either kind of purchase and cleared only by DailyRefresh.
        /// </summary>
        private bool[] isSold = new bool[] { false, false, false };

        public int selected = 0;
        public Image[] selectBoxes;
        public Image[] cardsForExchange;

        public Button buyBtn, exchangeBtn;

        /// <summary>
        /// False means the stock is due for a reroll on the next OnEnable.
        /// </summary>
        bool isExchangeNpcRefreshed;

        void Start()
        {
            base.Start();
            DailyRefresh();
            // The first OnEnable, which runs before Start, has already rolled the first day's stock.
            isExchangeNpcRefreshed = true;
        }

        /// <summary>
        /// Hides BaseNPC.OnEnable rather than overriding it; the stock is rerolled, and slot 0
        /// shown with it, only on the first enable after DailyRefresh.
        /// </summary>
        private void OnEnable()
        {
            if (!isExchangeNpcRefreshed)
            {
                isExchangeNpcRefreshed = true;
                SetRandomSellings();
                SetSelectBox(0);
            }
        }

        public void SetSelectBox(int index)
        {

            // Card counts are refreshed before they are read below to grey out missing exchange
            // cards.
            cardsBottle.CK_RefreshCards();

            int i;

            // Images are reset to opaque first, so dimming from a previously viewed slot does not
            // carry over.
            for (i = 0; i < cardsForExchange.Length; i++)
            {
                cardsForExchange[i].color = new Color(1, 1, 1, 1);
            }

            // index must be 0, 1 or 2, because isSold and costs are read at this position.
            selected = index;


            for (i = 0; i < selectBoxes.Length; i++)
            {
                if (i == selected)
                {
                    selectBoxes[i].enabled = true;
                }
                else
                {
                    selectBoxes[i].enabled = false;
                }
            }

            // Exchange sprites are read as cards[id].image, so each id must be a valid position in
            // cardsBottle.cards.
            switch (selected)
            {
                case 0:
                    for (int j = 0; j < cardsForExchange.Length; j++)
                    {
                        cardsForExchange[j].sprite = cardsBottle.cards[exchangable1[j]].image;
                    }
                    break;
                case 1:
                    for (int j = 0; j < cardsForExchange.Length; j++)
                    {
                        cardsForExchange[j].sprite = cardsBottle.cards[exchangable2[j]].image;
                    }
                    break;
                case 2:
                    for (int j = 0; j < cardsForExchange.Length; j++)
                    {
                        cardsForExchange[j].sprite = cardsBottle.cards[exchangable3[j]].image;
                    }
                    break;
                default:
                    break;
            }

            // A sold slot disables both buttons, whichever way it was bought.
            if (isSold[selected])
            {
                buyBtn.interactable = false;
                buyBtn.transform.GetChild(0).GetComponent<Text>().text = "已经卖啦...";
                exchangeBtn.interactable = false;
                exchangeBtn.transform.GetChild(0).GetComponent<Text>().text = "交换过啦...";
            }
            else
            {
                buyBtn.interactable = true;
                buyBtn.transform.GetChild(0).GetComponent<Text>().text = string.Format("直接花费{0}购买", cardsBottle.GetMoneyFormat(costs[selected]));
                exchangeBtn.interactable = true;
                exchangeBtn.transform.GetChild(0).GetComponent<Text>().text = "用三张卡片交换";
               
                // Each required card with count below 1 is drawn at half alpha and disables the
                // exchange button, while the buy button stays usable. Example: for the set {3, 7,
                // 12} with card 7 at count 0, only the second image dims.
                switch (selected)
                {
                    case 0:
                        for (int j = 0; j < exchangable1.Length; j++)
                        {
                            if (cardsBottle.cards[exchangable1[j]].count < 1)
                            {
                                cardsForExchange[j].color = new Color(1, 1, 1, 0.5f);
                                exchangeBtn.interactable = false;
                                exchangeBtn.transform.GetChild(0).GetComponent<Text>().text = "卡片不够了";
                            }
                        }
                        break;
                    case 1:
                        for (int j = 0; j < exchangable2.Length; j++)
                        {
                            if (cardsBottle.cards[exchangable2[j]].count < 1)
                            {
                                cardsForExchange[j].color = new Color(1, 1, 1, 0.5f);
                                exchangeBtn.interactable = false;
                                exchangeBtn.transform.GetChild(0).GetComponent<Text>().text = "卡片不够了";
                            }
                        }
                        break;
                    case 2:
                        for (int j = 0; j < exchangable3.Length; j++)
                        {
                            if (cardsBottle.cards[exchangable3[j]].count < 1)
                            {
                                cardsForExchange[j].color = new Color(1, 1, 1, 0.5f);
                                exchangeBtn.interactable = false;
                                exchangeBtn.transform.GetChild(0).GetComponent<Text>().text = "卡片不够了";
                            }
                        }
                        break;
                    default:
                        break;
                }
            }

        }

        /// <summary>
        /// Rolls three distinct card ids for sale, shows them on the slot buttons, then rolls the
        /// exchange sets and prices each slot.
        /// </summary>
        public void SetRandomSellings()
        {
            print("商人刷新！");
            List<int> notRepeatIndex = new List<int>();

            for (int i = 0; i < sellings.Length; i++)
            {
                // Random.Range with int arguments excludes the upper bound, so ids fall in 0 to
                // 23.
                sellings[i] = Random.Range(0, 24);
                if (!notRepeatIndex.Contains(sellings[i]))
                {
                    notRepeatIndex.Add(sellings[i]);
                }
                else
                {
                    // A repeated id is rerolled until it is new; the Count check ends the loop
                    // once all 24 ids are taken, which three slots cannot reach.
                    do
                    {
                        sellings[i] = Random.Range(0, 24);
                    } while (notRepeatIndex.Contains(sellings[i]) && notRepeatIndex.Count < 24);
                    notRepeatIndex.Add(sellings[i]);
                }
            }

            Debug.Log(string.Format("今天售卖的卡片编号为{0}、{1}、{2}", sellings[0], sellings[1], sellings[2]));

            for (int i = 0; i < sellings.Length; i++)
            {
                // Each slot's sale image is the Button on child 0 of that slot's select box.
                selectBoxes[i].transform.GetChild(0).GetComponent<Button>().image.sprite = cardsBottle.cards[sellings[i]].image;
            }


   
            // Exchange sets are drawn from the player's cards as they stand at reroll time.
            GetCardForExchange();

            //在此完成同时进行卡片价值判断，以及完成价格赋值
            for (int i = 0; i < sellings.Length; i++)
            {

                 

                // Example: an A-level card in slot 1 sets costs[1] to 20.
                switch (cardsBottle.GetCardLevel(sellings[i]))
                {
                    case "S":
                        costs[i] = 25;
                        break;
                    case "A":
                        costs[i] = 20;
                        break;
                    case "B":
                        costs[i] = 15;
                        break;
                    case "C":
                        costs[i] = 10;
                        break;
                    default:
                        break;
                }
            }
        }
        
        /// <summary>
        /// 每日刷新商店
        /// </summary>
        public void DailyRefresh()
        {
            print(string.Format("剩余{0}天！",cardsBottle.daysLeft));
            for (int i = 0; i < isSold.Length; i++)
            {
                isSold[i] = false;
            }

            // This only arms the reroll: the stock stays as it is until the panel is next enabled,
            // while SetSelectBox(0) redraws slot 0 with the cleared flags.
            isExchangeNpcRefreshed = false;

            SetSelectBox(0);
        }

        /// <summary>
        /// 购买卡片
        /// </summary>
        /// <param name="byCash">是否用钱买</param>
        public void BuyCard(bool byCash)
        {
            // With byCash true the slot is bought for costs[selected]; otherwise the slot's three
            // exchange cards are spent.
            if (byCash)
            {
                if (!isSold[selected])
                {
                    // When money is short, only the label changes and the slot stays available.
                    if (cardsBottle.moneyLeft < costs[selected])
                    {
                        buyBtn.transform.GetChild(0).GetComponent<Text>().text = "钱不够...";
                        return;
                    }

                    // Money is taken before the card is granted, and both buttons then lock so the
                    // slot cannot be bought twice.
                    cardsBottle.moneyLeft -= costs[selected];

                    isSold[selected] = true;
                    buyBtn.interactable = false;
                    cardsBottle.GetCard(sellings[selected], 1);


                    exchangeBtn.interactable = false;
                    exchangeBtn.transform.GetChild(0).GetComponent<Text>().text = "已经被你买啦...";
                }
                else
                {
                    buyBtn.interactable = false;
                    buyBtn.transform.GetChild(0).GetComponent<Text>().text = "已经卖啦...";
                }

            }
            else
            {
                // This path does not recheck card counts or isSold; it relies on SetSelectBox
                // having disabled the exchange button when a required card is missing or the slot
                // is sold.
                switch (selected)
                {
                    case 0:
                        for (int i = 0; i < exchangable1.Length; i++)
                        {
                            // One copy of each of the three required cards is removed through
                            // LoseCard.
                            cardsBottle.LoseCard(exchangable1[i], 1);
                        }
                        break;
                    case 1:
                        for (int i = 0; i < exchangable2.Length; i++)
                        {
                            cardsBottle.LoseCard(exchangable2[i], 1);
                        }
                        break;
                    case 2:
                        for (int i = 0; i < exchangable3.Length; i++)
                        {
                            cardsBottle.LoseCard(exchangable3[i], 1);
                        }
                        break;
                    default:
                        break;
                }

                cardsBottle.GetCard(sellings[selected], 1);
                isSold[selected] = true;
                buyBtn.interactable = false;
                buyBtn.transform.GetChild(0).GetComponent<Text>().text = "已经被交换啦...";

                exchangeBtn.interactable = false;
                exchangeBtn.transform.GetChild(0).GetComponent<Text>().text = "没有啦...";
            }

        }

        /// <summary>
        /// 先获取
        /// </summary>
        private void GetCardForExchange()
        {
            // 首先挑选一个卡片的种类
            // 首先列出卡片id表，以表中index为基础
            List<int> playerCards = new List<int>();
            // 将现有卡片推入表内
            RandomListFromCards(playerCards);
            // 三次循环，随机找到三个卡片，然后从表内移除，避免重复
            for (int i = 0; i < sellings.Length; i++)
            {
                // RandomListFromCards pads playerCards to at least three ids when cards has three
                // or more entries, so each draw has a position to pick. Example: owned ids {2, 5,
                // 8, 11} yield three distinct ids from those four.
                exchangable1[i] = playerCards[Random.Range(0, playerCards.Count)];
                // Removing the pick means the three cards within one set differ.
                if (playerCards.Contains(exchangable1[i]))
                {
                    playerCards.Remove(exchangable1[i]);
                }
            }


            // Sets 2 and 3 repeat the draw from fresh lists, so a card can appear in several sets,
            // though never twice within one.
            List<int> playerCards2 = new List<int>();

            RandomListFromCards(playerCards2);

            for (int i = 0; i < sellings.Length; i++)
            {
                exchangable2[i] = playerCards2[Random.Range(0, playerCards2.Count)];
                if (playerCards2.Contains(exchangable2[i]))
                {
                    playerCards2.Remove(exchangable2[i]);
                }
            }

            List<int> playerCards3 = new List<int>();

            RandomListFromCards(playerCards3);

            for (int i = 0; i < sellings.Length; i++)
            {
                exchangable3[i] = playerCards3[Random.Range(0, playerCards3.Count)];
                if (playerCards3.Contains(exchangable3[i]))
                {
                    playerCards3.Remove(exchangable3[i]);
                }
            }

            Debug.Log(string.Format("交换商品{0}所需的卡片编号为{1}、{2}、{3}", 1, exchangable1[0], exchangable1[1], exchangable1[2]));
            Debug.Log(string.Format("交换商品{0}所需的卡片编号为{1}、{2}、{3}", 2, exchangable2[0], exchangable2[1], exchangable2[2]));
            Debug.Log(string.Format("交换商品{0}所需的卡片编号为{1}、{2}、{3}", 3, exchangable3[0], exchangable3[1], exchangable3[2]));

        }

        /// <summary>
        /// Adds each owned card's index field, not its array position; with fewer than three owned,
        /// unowned cards fill the list up to three, so that set shows as short of cards.
        /// </summary>
        public void RandomListFromCards(List<int> playerCards)
        {
            for (int i = 0; i < cardsBottle.cards.Length; i++)
            {
                if (cardsBottle.cards[i].count > 0)
                {
                    playerCards.Add(cardsBottle.cards[i].index);
                    print("玩家拥有的卡片为" + cardsBottle.cards[i].index);
                }
            }
            // Padding stops once the list holds sellings.Length ids. Example: owning only ids 4
            // and 9 gives [4, 9, first unowned index].
            for (int i = 0; i < cardsBottle.cards.Length && playerCards.Count < sellings.Length; i++)
            {
                if (cardsBottle.cards[i].count <= 0)
                {
                    playerCards.Add(cardsBottle.cards[i].index);
                }
            }
        }
    }
}
