/*
 * Plays the dig_floor scene cell by cell: Press clicks a board position, the operate button acts
 * on the chosen piece, and btn_Turn with its check panel moves between day and night. Spawned
 * pieces are found by their clone names, and checks read labels, the house's package and piece
 * counts. The numbers the tests rely on are 6 dig points at 3 per tree, 5 bullets at 1 per shot,
 * durability out of 10 losing 1 per crying zombie left at the end of night, and the house at (0,
 * 0).
 */
using System.Linq;
using Dig;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    public class DigFloorTests
    {
        /// <summary>
        /// Unity names instantiated copies with a (Clone) suffix, so this finds only spawned
        /// pieces.
        /// </summary>
        static GameObject[] All(string name)
        {
            return Host.SceneObjects().Where(o => o.name == name + "(Clone)").ToArray();
        }

        static void Do(string commands)
        {
            foreach (var line in commands.Split('\n')) Example.Commands.Execute(line);
        }

        static void Press(int x, int y)
        {
            Do("mouse " + x + " " + y + "\nrelease");
        }

        static void Press(GameObject piece)
        {
            // Pieces sit on whole-number positions here, so truncating to int hits their cell.
            Press((int)piece.transform.position.x, (int)piece.transform.position.y);
        }

        /// <summary>
        /// Gives an empty string while the button is hidden, telling a hidden button apart from a
        /// label.
        /// </summary>
        static string Operate()
        {
            return Find("btn_Operate").activeSelf ? Text("btn_Operate") : "";
        }

        static bool OperateOn()
        {
            return Find("btn_Operate").GetComponent<Button>().interactable;
        }

        static void Night()
        {
            Do("click btn_Turn\nwait 0.1");
        }

        [Fact]
        public void F1_DayBannerTreesAndDiggingATree()
        {
            // Day 1 opens with the banner over a black TimeFly screen and five trees, none on the
            // house cell; the banner text hides after 1.1 s and the screen after 3.6 s in total.
            Run("dig_floor");
            Assert.Equal("第 1 天 白天", Text("bannerText"));
            Assert.Equal(Color.black, Find("TimeFly").GetComponent<Image>().color);
            var trees = All("tree");
            Assert.Equal(5, trees.Length);
            Assert.DoesNotContain(trees, t => t.transform.position == Vector3.zero);
            Do("wait 1.1");
            Assert.False(Find("bannerText").activeSelf);
            Do("wait 2.5");
            Assert.False(Find("TimeFly").activeSelf);

            // Digging leaves 3 of the 6 points, destroys the tree (Unity's == treats a destroyed
            // object as null) and adds exactly one of the three log kinds to the package.
            Press(trees[0]);
            Assert.Equal("70% 光溜溜圆滚木", Text("desc1"));
            Assert.Equal("10% 长头发圆滚木", Text("desc3"));
            Assert.Equal("消耗 3", Operate());
            Assert.True(OperateOn());
            Do("click btn_Operate\nwait 0.1");
            Assert.Equal("3", Text("digText"));
            Assert.True(trees[0] == null);
            var package = Find("House").GetComponent<HouseContrl>().packageDic;
            Assert.Equal(1, package.Values.Sum());
            Assert.Contains(package.Keys.Single().itemName, new[] { "光溜溜圆滚木", "秃秃秃圆滚木", "长头发圆滚木" });
        }

        [Fact]
        public void BannerNeverShownBeforeFindsItsTextWhenUsed()
        {
            Run("dig_floor");
            // The banner is built inactive and gets its child Text afterwards, so Use must find
            // the text and switch the banner on when called.
            var banner = new GameObject("banner");
            banner.SetActive(false);
            banner.AddComponent<Image>();
            var text = new GameObject("text").AddComponent<Text>();
            text.transform.SetParent(banner.transform, false);
            banner.AddComponent<TimeFly>().Use();
            Assert.Equal("第 1 天 白天", text.text);
            Assert.True(banner.activeSelf);
        }

        [Fact]
        public void F2_NightBoardShootingAndRescue()
        {
            Run("dig_floor");
            // Night clears the trees and spawns the dog at (3, 3), 5 crying zombies, 5 roads and
            // 69 zombies.
            Night();
            Assert.Equal("第 1 天 晚上", Text("bannerText"));
            Assert.Empty(All("tree"));
            Assert.Equal(new Vector3(3, 3), All("dog").Single().transform.position);
            Assert.Equal(5, All("cryingZombie").Length);
            Assert.Equal(5, All("road").Length);
            Assert.Equal(69, All("zombie").Length);

            var crying = All("cryingZombie")[0];
            var at = crying.transform.position;
            // Shooting a crying zombie uses 1 of 5 bullets and leaves a road on its cell.
            Press(crying);
            Assert.Equal("晚上过去造成房屋 1 伤害", Text("desc3"));
            Assert.Equal("消耗 1", Operate());
            Do("click btn_Operate\nwait 0.1");
            Assert.Equal("4", Text("bulletText"));
            Assert.Contains(All("road"), r => r.transform.position == at);
        }

        [Fact]
        public void DogIsRescuedOnlyAlongARoadHome()
        {
            Run("dig_floor");
            Night();
            var roads = All("road").Select(r => r.GetComponent<Road>()).ToList();
            // With every road unwalkable the rescue is offered but disabled; the loop then shoots
            // along (3, 2) to (3, 0) and across to (1, 0) wherever a cost shows, so a road links
            // the dog to the house.
            roads.ForEach(r => r.isWalk = false);
            Press(3, 3);
            Assert.Equal("无法拯救", Operate());
            Assert.False(OperateOn());

            roads.ForEach(r => r.isWalk = true);
            foreach (var (x, y) in new[] { (3, 2), (3, 1), (3, 0), (2, 0), (1, 0) })
            {
                Press(x, y);
                if (Operate() == "消耗 1") Do("click btn_Operate");
            }
            Do("wait 0.1");
            Press(3, 3);
            Assert.Equal("拯救", Operate());
            Do("click btn_Operate\nwait 0.1");
            Assert.Empty(All("dog"));
            Assert.Contains(All("road"), r => r.transform.position == new Vector3(3, 3));
        }

        [Fact]
        public void F3_NightCheckAppliesTheCryingZombiesDamage()
        {
            Run("dig_floor");
            Night();
            Press(All("cryingZombie")[0]);
            // One of five crying zombies shot leaves four, so the check shows 4 damage; cancel
            // closes the panel without ending the night.
            Do("click btn_Operate\nwait 0.1\nclick btn_Turn");
            Assert.Equal("4 伤害", Text("damageText"));
            Do("click btn_Cancel");
            Assert.False(Find("CheckPanel").activeSelf);
            Assert.Equal(4, All("cryingZombie").Length);

            // Confirming applies it: 10 - 4 = 6 on label and slider, day 2 starts with five new
            // trees, and the night's zombies and dog are gone.
            Do("click btn_Turn\nclick btn_Ok\nwait 0.1");
            Assert.False(Find("CheckPanel").activeSelf);
            Assert.Equal("6/10", Text("durableText"));
            Assert.Equal(6, Find("durableSlider").GetComponent<Slider>().value);
            Assert.Equal("第 2 天 白天", Text("bannerText"));
            Assert.Equal(5, All("tree").Length);
            Assert.Empty(All("zombie"));
            Assert.Empty(All("dog"));
        }

        [Fact]
        public void F4_HomeOpensTheHomeLayerAndLeaveClosesIt()
        {
            Run("dig_floor");
            // The house cell opens the home layer in place of the operate panel, and leaving
            // reverses both.
            Press(0, 0);
            Assert.True(Find("homeLayer").activeSelf);
            Assert.False(Find("operatePanel").activeSelf);
            Do("click btn_Package");
            Assert.True(Find("packagePanel").activeInHierarchy);
            Do("click btn_Leave");
            Assert.False(Find("homeLayer").activeSelf);
            Assert.False(Find("homeButtons").activeSelf);
            Assert.True(Find("operatePanel").activeSelf);
        }

        [Fact]
        public void OperateIsOffWhenShortOfDigPointsOrBullets()
        {
            Run("dig_floor");
            var trees = All("tree");
            // Two trees spend all 6 dig points, so the third cannot be dug; at night five shots
            // empty the bullets, and clicking operate on the sixth zombie anyway leaves it in
            // place.
            for (int i = 0; i < 2; i++)
            {
                Press(trees[i]);
                Do("click btn_Operate\nwait 0.1");
            }
            Press(trees[2]);
            Assert.False(OperateOn());
            Run("dig_floor");
            Night();
            var zombies = All("zombie");
            for (int i = 0; i < 6; i++)
            {
                Press(zombies[i]);
                if (i < 5) Do("click btn_Operate\nwait 0.1");
            }
            Assert.Equal("0", Text("bulletText"));
            Assert.False(OperateOn());
            Do("click btn_Operate\nwait 0.1");
            Assert.True(zombies[5] != null);
        }

        [Fact]
        public void DurabilityStopsAtZero()
        {
            Run("dig_floor");
            // Each loop turns day to night and confirms with nothing shot; after three the label
            // must read 0/10, not a negative value, and the banner reaches day 4.
            for (int i = 0; i < 3; i++) Do("click btn_Turn\nwait 0.1\nclick btn_Turn\nclick btn_Ok\nwait 0.1");
            Assert.Equal("0/10", Text("durableText"));
            Assert.Equal("第 4 天 白天", Text("bannerText"));
        }
    }
}
