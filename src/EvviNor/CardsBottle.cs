using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace EvviNor
{
    /// <summary>
    /// The player's card collection, money and days, on the object tagged "cardBottle". A card is
    /// owned when its count is above 0. cards, cardLevels and countTexts are paired by position.
    /// </summary>
    public class CardsBottle : MonoBehaviour
    {
        public CK_Card[] cards;
        /// <summary>
        /// Rarity of each card: "S", "A", "B" or "C".
        /// </summary>
        public string[] cardLevels;
        public int moneyLeft;
        public int daysLeft;
        public int CurrentDay { get; private set; }

        public CardBusiness cardBusiness;

        [Header("UI")]
        public Text moneyText;
        public Text[] countTexts;

        void Start()
        {
            CK_RefreshCards();
        }

        public void GetCard(int index, int count)
        {
            cards[index].count += count;
            CK_RefreshCards();
        }

        public void LoseCard(int index, int count)
        {
            cards[index].count -= count;
            CK_RefreshCards();
        }

        public string GetCardLevel(int index)
        {
            return cardLevels[index];
        }

        public string GetMoneyFormat(int money)
        {
            return string.Format("{0}元", money);
        }

        public void CK_RefreshCards()
        {
            moneyText.text = GetMoneyFormat(moneyLeft);
            for (int i = 0; i < cards.Length && i < countTexts.Length; i++)
            {
                countTexts[i].text = cards[i].count.ToString();
            }
        }

        /// <summary>
        /// The next-day button. After the last day the result is stored for WorkController (1 if
        /// every card is owned, else 2) and the work scene loads.
        /// </summary>
        public void NextDay()
        {
            CurrentDay++;
            daysLeft--;
            cardBusiness.DailyRefresh();
            if (daysLeft > 0) return;

            bool isGetAll = true;
            for (int i = 0; i < cards.Length; i++)
            {
                if (cards[i].count <= 0) isGetAll = false;
            }
            PlayerPrefs.SetInt(Config.CK_IS_GET_ALL_CARD, isGetAll ? 1 : 2);
            SceneManager.LoadScene("ck_work");
        }
    }
}
