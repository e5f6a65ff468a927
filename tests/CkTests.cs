/*
 * Drives the card scenes ck_cards, ck_work and home through command lines and checks the card
 * bottle, the merchant and rare shop, the day counter and the PlayerPrefs keys that link the
 * scenes. Run starts a scene with a first script, and Then feeds more commands to the running one.
 * Prices depend on each card's level, so expected labels and money are computed from whatever
 * stock was rolled rather than fixed. Money starts at 100 as the purchase checks assume, and the
 * day count with the CK_enterChouka, CK_GetAllCard and CK_hasFinished keys decides which scene and
 * ending follow.
 */
using System.Linq;
using EvviNor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    public class CkTests
    {
        /// <summary>
        /// Executes each line in order against the scene already running, without restarting it.
        /// </summary>
        static void Then(string commands)
        {
            foreach (var line in commands.Split('\n')) Example.Commands.Execute(line);
        }

        /// <summary>
        /// Looked up again on each use, so it follows a scene reloaded by Run.
        /// </summary>
        static CardsBottle Bottle { get { return Find("cardBottle").GetComponent<CardsBottle>(); } }

        static bool On(string button)
        {
            return Find(button).GetComponent<Button>().interactable;
        }

        /// <summary>
        /// A button's caption is the Text of its first child, so the order of its children matters.
        /// </summary>
        static string Label(string button)
        {
            return Find(button).transform.GetChild(0).GetComponent<Text>().text;
        }

        /// <summary>
        /// The level's position in "SABC" indexes byRarity, so Price(c, 25, 20, 15, 10) gives 25
        /// for an S card and 10 for a C card; a level outside those four gives index -1 and throws.
        /// </summary>
        static int Price(int card, params int[] byRarity)
        {
            return byRarity["SABC".IndexOf(Bottle.GetCardLevel(card))];
        }

        [Fact]
        public void MerchantSellsThreeCardsByRarityOncePerSlot()
        {
            Run("ck_cards", "click btn_Merchant\nclick sell2");
            var shop = Find("merchant").GetComponent<CardBusiness>();
            Assert.Equal(3, shop.sellings.Distinct().Count());
            var cost = Price(shop.sellings[1], 25, 20, 15, 10);
            Assert.Equal("直接花费" + cost + "元购买", Label("btn_Buy"));

            var bought = shop.sellings[1];
            var count = Bottle.cards[bought].count;
            // Buying takes the price from 100, adds one copy, marks the slot sold and turns its
            // exchange off, so a slot goes by one route only.
            Then("click btn_Buy\nclick sell2");
            Assert.Equal(100 - cost + "元", Text("money"));
            Assert.Equal(count + 1, Bottle.cards[bought].count);
            Assert.Equal("已经卖啦...", Label("btn_Buy"));
            Assert.False(On("btn_Exchange"));

            // An exchange takes one copy of each card in exchangable1 and gives one of
            // sellings[0]; the expected counts are built that way from the counts before the
            // click, and afterwards both routes for slot 1 report it gone.
            var expected = Bottle.cards.Select(c => c.count).ToArray();
            foreach (var c in shop.exchangable1) expected[c]--;
            expected[shop.sellings[0]]++;
            Then("click sell1\nclick btn_Exchange");
            Assert.Equal(expected, Bottle.cards.Select(c => c.count));
            Assert.Equal("已经被交换啦...", Label("btn_Buy"));
            Assert.Equal("没有啦...", Label("btn_Exchange"));
            Assert.False(On("btn_Buy"));
        }

        [Fact]
        public void ExchangeIsRefusedWhenAnyOfItsCardsIsMissing()
        {
            Run("ck_cards", "click btn_Merchant");
            var shop = Find("merchant").GetComponent<CardBusiness>();
            // For slot s the missing card is set[s % 3], shown as exchange(s % 3 + 1): slot 1
            // removes the second card and dims exchange2 to alpha 0.5 while exchange3 stays at 1,
            // and slot 3 removes set[0] and dims exchange1. The card is given back after each pass
            // so the next slot starts whole.
            foreach (var (slot, set) in new[] { (1, shop.exchangable1), (2, shop.exchangable2), (3, shop.exchangable3) })
            {
                var missing = set[slot % 3];
                Then("call cardBottle CardsBottle.LoseCard " + missing + " 1\nclick sell" + slot);
                Assert.False(On("btn_Exchange"));
                Assert.Equal("卡片不够了", Label("btn_Exchange"));
                Assert.Equal(0.5f, Find("exchange" + (slot % 3 + 1)).GetComponent<Image>().color.a);
                Assert.Equal(1f, Find("exchange" + ((slot + 1) % 3 + 1)).GetComponent<Image>().color.a);
                Then("call cardBottle CardsBottle.GetCard " + missing + " 1");
            }
        }

        [Fact]
        public void FewerThanThreeOwnedCardsStillStockTheMerchant()
        {
            // After one copy each of cards 0 to 3 is lost, all three exchange sets must be exactly
            // {0, 4, 5}, opening the merchant must log no exception, and the exchange label still
            // reports too few cards.
            var output = Run("ck_cards", string.Concat(Enumerable.Range(0, 4).Select(i => "call cardBottle CardsBottle.LoseCard " + i + " 1\n")) + "click btn_Merchant");
            Assert.DoesNotContain("[exception]", output);
            var shop = Find("merchant").GetComponent<CardBusiness>();
            foreach (var set in new[] { shop.exchangable1, shop.exchangable2, shop.exchangable3 })
                Assert.Equal(new[] { 0, 4, 5 }, set.OrderBy(c => c));
            Assert.Equal("直接花费" + Price(shop.sellings[0], 25, 20, 15, 10) + "元购买", Label("btn_Buy"));
            Assert.Equal("卡片不够了", Label("btn_Exchange"));
        }

        [Fact]
        public void MerchantRerollsOnlyOnANewDayAndShowsTheNewStock()
        {
            // Reopening on the same day keeps the stock even after a purchase; only NextDay rolls
            // a new one, whose exchange pictures show exchangable1 in order under the names card
            // plus index.
            Run("ck_cards", "click btn_Merchant\nclick btn_Buy\nclick btn_CloseMerchant");
            var shop = Find("merchant").GetComponent<CardBusiness>();
            var stock = shop.sellings.ToArray();
            Then("click btn_Merchant");
            Assert.Equal(stock, shop.sellings);

            Then("click btn_CloseMerchant\nclick btn_NextDay\nclick btn_Merchant");
            Assert.Equal(shop.exchangable1.Select(c => "card" + c), Enumerable.Range(1, 3).Select(i => Find("exchange" + i).GetComponent<Image>().sprite.name));
            Assert.Equal("直接花费" + Price(shop.sellings[0], 25, 20, 15, 10) + "元购买", Label("btn_Buy"));
        }

        [Fact]
        public void BuyingShortOfMoneyOnlyChangesTheLabel()
        {
            Run("ck_cards", "click btn_Merchant");
            // Money is set to 5, below the lowest price of 10, so buying only relabels the button,
            // which stays clickable, and charges nothing.
            Bottle.moneyLeft = 5;
            Then("click sell3\nclick btn_Buy");
            Assert.Equal("钱不够...", Label("btn_Buy"));
            Assert.True(On("btn_Buy"));
            Assert.Equal(5, Bottle.moneyLeft);
        }

        [Fact]
        public void RareMerchantSellsUnownedCardsAndRerollsOncePerDay()
        {
            // The rare shop offers three different cards, each with count 0, priced from the
            // 60/40/30/20 table, and choosing rare1 turns on its choose1 highlight.
            Run("ck_cards", "click btn_Rare\nclick rare1");
            var offered = Enumerable.Range(1, 3).Select(i => Find("rare" + i).GetComponent<Image>().sprite.name).ToArray();
            var card = Bottle.cards.First(c => c.image.name == offered[0]);
            Assert.Equal(3, offered.Distinct().Count());
            Assert.All(offered, name => Assert.Equal(0, Bottle.cards.First(c => c.image.name == name).count));
            var cost = Price(card.index, 60, 40, 30, 20);
            Assert.Equal(cost + "元", Label("rare1"));
            Assert.True(Find("choose1").GetComponent<Image>().enabled);

            // Buying adds one copy, charges the price and hides the buy button; after 2.1 s and
            // reopening the same day the say text is back to its opening line and the offers are
            // unchanged.
            Then("click btn_BuyRare");
            Assert.Equal(1, card.count);
            Assert.Equal(100 - cost + "元", Text("money"));
            Assert.Equal("真识货啊！\n还有需要的嘛？", Text("say"));
            Assert.False(Find("btn_BuyRare").activeSelf);
            Then("wait 2.1\nclick btn_CloseRare\nclick btn_Rare");
            Assert.StartsWith("出售", Text("say"));
            Assert.Equal(offered[1], Find("rare2").GetComponent<Image>().sprite.name);

            // On the next day the card just bought, now owned, is no longer offered, and with no
            // money the refusal line appears.
            Then("click btn_CloseRare\nclick btn_NextDay\nclick btn_Rare");
            Assert.DoesNotContain(Enumerable.Range(1, 3), i => Find("rare" + i).GetComponent<Image>().sprite.name == offered[0]);
            Bottle.moneyLeft = 0;
            Then("click rare1\nclick btn_BuyRare");
            Assert.Equal("你的钱不够啊小同学~", Text("say"));
        }

        [Fact]
        public void DaysRefreshTheMerchantAndTheLastReturnsToWork()
        {
            // One NextDay leaves daysLeft at 4 and reopens the merchant's buy button.
            Run("ck_cards", "click btn_Merchant\nclick sell1\nclick btn_Buy\nclick btn_NextDay");
            Assert.Equal(4, Bottle.daysLeft);
            Assert.True(On("btn_Buy"));
            Assert.StartsWith("直接花费", Label("btn_Buy"));

            // Five NextDay clicks end the run: with CK_enterChouka at 1 it logs isGetAllCard 2,
            // loads ck_work and shows btn_Continue.
            var output = Run("ck_cards", "call PlayerPrefs.SetInt CK_enterChouka 1\n" + string.Concat(Enumerable.Repeat("click btn_NextDay\n", 5)) + "wait 0.1");
            Assert.Contains("@@@@ the value isGetAllCard is : 2 ", output);
            Assert.Equal("ck_work", Host.ActiveSceneName);
            Assert.True(Find("btn_Continue").activeInHierarchy);

            // Range(6, 18) adds cards 6 to 23, and with them the same five days store
            // CK_GetAllCard as 1 instead of 2.
            var all = string.Concat(Enumerable.Range(6, 18).Select(i => "call cardBottle CardsBottle.GetCard " + i + " 1\n"));
            Run("ck_cards", all + string.Concat(Enumerable.Repeat("click btn_NextDay\n", 5)));
            Assert.Equal(1, PlayerPrefs.GetInt("CK_GetAllCard"));
        }

        [Fact]
        public void EpisodeFadesToCkLeaveWhoseButtonOpensTheCards()
        {
            // After 10.2 s the CK_leave dialogue runs and btn_EnterCards stays hidden until end
            // closes it; the button then stores CK_enterChouka = 1 and loads ck_cards.
            var output = Run("ck_work", "wait 10.2");
            Assert.Contains("[dialogue] CK_leave", output);
            Assert.False(Find("btn_EnterCards").activeSelf);
            Then("end\nclick btn_EnterCards");
            Assert.Equal(1, PlayerPrefs.GetInt("CK_enterChouka"));
            Assert.Equal("ck_cards", Host.ActiveSceneName);
        }

        [Fact]
        public void OnlyTheSuccessfulEndingFinishesTheChapter()
        {
            // Replays the return from the card scene: mark the cards as entered, load ck_work,
            // continue and finish its dialogue.
            const string back = "call PlayerPrefs.SetInt CK_enterChouka 1\ncall SceneManager.LoadScene ck_work\nwait 0.1\nclick btn_Continue\nwait 4.1\nend\n";
            // With CK_GetAllCard 1 both talks and CK_end play, CK_hasFinished becomes 1 and the
            // game goes home; with 2 only the fail talk runs and the chapter stays unfinished.
            var output = Run("home", "call PlayerPrefs.SetInt CK_GetAllCard 1\n" + back + "wait 4.1\nend\nend\nwait 0.6");
            Assert.Contains("[dialogue] CK_nanzhu_talk\n[dialogue] end CK_nanzhu_talk\n", output);
            Assert.Contains("[dialogue] CK_nvzhu_talk\n", output);
            Assert.Contains("[dialogue] CK_end\n", output);
            Assert.Equal(1, PlayerPrefs.GetInt("CK_hasFinished"));
            Assert.Equal("home", Host.ActiveSceneName);

            output = Run("home", "call PlayerPrefs.SetInt CK_GetAllCard 2\n" + back + "wait 0.6");
            Assert.Contains("[dialogue] end CK_nanzhu_talk_fail\n", output);
            Assert.DoesNotContain("CK_nvzhu_talk", output);
            Assert.Equal(0, PlayerPrefs.GetInt("CK_hasFinished"));
            Assert.Equal("home", Host.ActiveSceneName);
        }
    }
}
