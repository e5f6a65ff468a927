/*
 * Drives the study scene through the Play harness's text commands and checks what the player sees.
 * Clicks on the left and right buttons act on the current card. The displayed texts for time,
 * strength, mood and subject scores, plus the card lists held by the card controller, record the
 * outcome. Each test first calls Run with the scene name and commands, then issues more commands
 * through Then.
 */
using System;
using System.IO;
using System.Linq;
using STUDY;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    public class StudyTests
    {
        /// <summary>
        /// Looked up again on each call rather than cached, because a test may call Run more than
        /// once.
        /// </summary>
        static PlayerDataController Data() => Find("StudyController").GetComponent<PlayerDataController>();

        static STUDY.CardController Deck() => Find("StudyController").GetComponent<STUDY.CardController>();

        /// <summary>
        /// Reduces cards to their names so deck contents can be compared as plain string arrays.
        /// </summary>
        static string[] Names(System.Collections.Generic.IEnumerable<CardObject> cards) => cards.Select(c => c.cardName).ToArray();

        /// <summary>
        /// Runs each newline-separated command in order and returns everything written to the
        /// console meanwhile. The previous writer is restored in finally, so a failing command does
        /// not leave later output going into this buffer.
        /// </summary>
        static string Then(string commands)
        {
            var old = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                foreach (var line in commands.Split('\n')) Example.Commands.Execute(line);
            }
            finally
            {
                Console.SetOut(old);
            }
            return output.ToString();
        }

        [Fact]
        public void DeckRestsStudiesAndReshufflesTheDiscards()
        {
            // The show dump must list the starting 40 time and full 10/10 strength and mood, and
            // after the two right clicks time reads 38.
            var output = Run("study", "show\nclick btn_Right\nclick btn_Right");
            Assert.Contains("  time (0, 0) \"40\"\n  strength (0, 0) \"10/10\"\n  mood (0, 0) \"10/10\"\n", output);
            Assert.Equal(new[] { "38", "7/10", "8/10", "2" }, new[] { Text("time"), Text("strength"), Text("mood"), Text("chinese") });
            Assert.Equal("数学课", Text("cardName"));

            // Resting costs one more time unit (38 to 37) and refills strength to 10/10 while mood
            // stays at 8/10. The draw list is then empty, which the output reports, and the
            // discards come back.
            output = Then("click btn_Left");
            Assert.Equal(new[] { "37", "10/10", "8/10" }, new[] { Text("time"), Text("strength"), Text("mood") });
            Assert.Contains("there is no card, my currentCardList = 0", output);
            var deck = Deck();
            Assert.Empty(deck.myCardTrashList);
            // Both starting cards must be back in play, counting the one now showing, in any
            // order.
            Assert.Equal(new[] { "数学课", "语文课" }, Names(deck.myCurrentCardList.Append(deck.currentCard)).OrderBy(n => n));
        }

        [Fact]
        public void StudyCardWearsOutAfterItsUsesAndUnlocksItsCard()
        {
            Run("study", "click btn_Right");
            // Skips other cards by resting until the target card has been studied three times. The
            // 30-pass cap ends the loop if it never comes up.
            int studied = 0;
            for (int i = 0; i < 30 && studied < 3; i++)
            {
                if (Text("cardName") != "语文课")
                {
                    Then("click btn_Left");
                    continue;
                }
                // Before each study the remaining uses read 3, 2, 1 and the unlock countdown 2, 1,
                // 0. Math.Max keeps the expected countdown at 0 on the third pass.
                Assert.Equal((3 - studied).ToString(), Text("duration"));
                Assert.Equal(Math.Max(0, 2 - studied).ToString(), Text("unlock"));
                Then("click btn_Right");
                studied++;
                // The unlock message must appear right after the second study, when the countdown
                // reaches zero.
                if (studied == 2) Assert.Equal("解锁卡牌并加入卡组 写作文", Text("infoText"));
            }
            Assert.Equal("耐久降低为0，移除卡牌 语文课", Text("infoText"));
            var deck = Deck();
            // Gathers every place a card can be: the draw list, the trash and the current card.
            // The studied card must be gone from all of them and the unlocked one present exactly
            // once.
            var all = Names(deck.myCurrentCardList.Concat(deck.myCardTrashList).Append(deck.currentCard));
            Assert.DoesNotContain("语文课", all);
            Assert.Single(all, "写作文");
        }

        [Fact]
        public void RefusalAtOrBelowTheCostKeepsTheCardAndShowsForTwoAndAHalfSeconds()
        {
            // Strength is set to 3, the same amount the study later takes (4 to 1), so the click
            // is refused. The card, time and stats stay as they were, and the message is still up
            // at 2.4 seconds but cleared by 2.6.
            Run("study", "click btn_Right");
            Data().Strength = 3;
            Then("click btn_Right\nwait 2.4");
            Assert.Equal("体力不足", Text("infoText"));
            Assert.Equal(new[] { "语文课", "40", "3/10", "10/10" }, new[] { Text("cardName"), Text("time"), Text("strength"), Text("mood") });
            Then("wait 0.2");
            Assert.Equal("", Text("infoText"));

            // Strength now passes, so mood decides: 2 is refused, and the subject score staying 0
            // shows nothing was applied.
            Data().Strength = 4;
            Data().Mood = 2;
            Then("click btn_Right");
            Assert.Equal("心情不足", Text("infoText"));
            Assert.Equal("0", Text("chinese"));

            // One above each cost succeeds: strength 4 - 3 = 1, mood 3 - 2 = 1, and the subject
            // score gains 2.
            Data().Mood = 3;
            Then("click btn_Right");
            Assert.Equal(new[] { "1/10", "1/10", "2" }, new[] { Text("strength"), Text("mood"), Text("chinese") });
        }

        [Fact]
        public void TestCardRestSpendsTimeAndRestoresStrength()
        {
            Run("study", "click btn_Right");
            // A bare TestCard put in as the current card makes only its two rest fields matter.
            // Resting takes resetSubTime from 40 (to 39) and adds restAddStregth to 5 (to 7).
            var card = UnityEngine.ScriptableObject.CreateInstance<TestCard>();
            card.resetSubTime = 1;
            card.restAddStregth = 2;
            Data().Strength = 5;
            Deck().currentCard = card;
            Then("click btn_Left");
            Assert.Equal(new[] { "39", "7/10" }, new[] { Text("time"), Text("strength") });
        }

        [Fact]
        public void NovelChoicesAddTheStackAndTheirFollowUpsAndTheCardLeaves()
        {
            // Without clicks the scene opens on the novel card, whose dialogue, portrait sprite
            // and left-button label are checked.
            Run("study");
            Assert.Equal("新学期开始了。", Text("dialogue"));
            Assert.Equal("teacher", Find("cardImage").GetComponent<Image>().sprite.name);
            Assert.Equal("先去玩", Find("btn_Left").GetComponentInChildren<Text>().text);
            // The left choice must leave three cards with the current one first, nothing in the
            // trash and the novel panel hidden.
            Then("click btn_Left");
            Assert.Equal(new[] { "语文课", "数学课", "打球" }, Names(Deck().myCurrentCardList.Prepend(Deck().currentCard)));
            Assert.Empty(Deck().myCardTrashList);
            Assert.False(Find("novel").activeSelf);

            // A fresh run taking the right choice yields only the two study cards.
            Run("study", "click btn_Right");
            Assert.Equal(new[] { "语文课", "数学课" }, Names(Deck().myCurrentCardList.Prepend(Deck().currentCard)));
        }

        [Fact]
        public void PlayCardCostsStatsWithTheSameRefusals()
        {
            // After the left choice and three right clicks the play card is showing, refused for
            // strength, with strength and mood at 2/10 and the bottom panel hidden.
            Run("study", "click btn_Left\nclick btn_Right\nclick btn_Right\nclick btn_Right");
            Assert.Equal(new[] { "打球", "体力不足", "2/10", "2/10", "2" }, new[] { Text("cardName"), Text("infoText"), Text("strength"), Text("mood"), Text("math") });
            Assert.False(Find("bottom").activeSelf);

            // With strength raised to 5 the play card is accepted: time drops to 35, strength to
            // 3, and mood rises from 2 to 5.
            Data().Strength = 5;
            Then("click btn_Right");
            Assert.Equal(new[] { "35", "3/10", "5/10" }, new[] { Text("time"), Text("strength"), Text("mood") });
        }

        [Fact]
        public void HeldTouchMovesTheCardImageTowardItsSide()
        {
            // A touch at the centre leaves the card image at x 0, both at once and after 0.1
            // seconds.
            Run("study", "touch 0 0");
            var image = Find("cardImage").transform;
            Assert.Equal(0, image.localPosition.x);
            Then("wait 0.1");
            Assert.Equal(0, image.localPosition.x, 3);
            // Holding a touch at 1 for 0.1 seconds and releasing leaves the image at 24.
            Then("touch 1 0\nwait 0.1\nuntouch\nwait 0.1");
            Assert.Equal(24, image.localPosition.x, 3);
            // Touching back through 0 to -1 returns it to 0 within 0.1 seconds.
            Then("touch 0 0\ntouch -1 0\nwait 0.1");
            Assert.Equal(0, image.localPosition.x, 3);
        }
    }
}
