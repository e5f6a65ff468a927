/*
 * Drives the dig_map scene through the shared command runner and checks its map spots, generated
 * ground, digging and cooking by reading object names, texts and PlayerPrefs afterwards. Each test
 * starts the scene with Run and then feeds more commands through Do, which runs them line by line
 * in the scene already loaded. Food, money, unlocked spots and package items therefore carry over
 * from one step to the next within a test. Cells reads the ground object's children by clone name
 * and Cell maps a world position to its tilemap cell, so tests can check child objects against
 * tile contents. Mouse builds a press and release at a world point to select a tile.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    public class DigMapTests
    {
        /// <summary>
        /// Selects the home spot, enters it and waits one second. Tests that need a built ground
        /// start from this sequence.
        /// </summary>
        const string EnterHome = "click spot_home\nclick btn_Enter\nwait 1";

        /// <summary>
        /// Gathers the world positions of ground children named after the kind plus the "(Clone)"
        /// suffix that instantiated objects carry. The count for each kind is how tests measure the
        /// generated ground. Order follows child order, so index 0 is the first such child.
        /// </summary>
        static List<Vector3> Cells(string kind)
        {
            // Find takes the first scene object with that name, so this reads whichever "ground"
            // comes first.
            var ground = Find("ground").transform;
            return Enumerable.Range(0, ground.childCount).Select(i => ground.GetChild(i))
                .Where(t => t.gameObject.name == kind + "(Clone)").Select(t => t.position).ToList();
        }

        static string Mouse(Vector3 p)
        {
            // InvariantCulture keeps a dot as the decimal point, so 2.5 is never written as "2,5",
            // which the command line would not read as a single number.
            return string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}\nrelease", p.x, p.y);
        }

        /// <summary>
        /// Unlike Run, this loads no scene. Each newline-separated command runs in order against
        /// the current scene, so a wait advances time for the commands after it.
        /// </summary>
        static void Do(string commands)
        {
            foreach (var line in commands.Split('\n')) Example.Commands.Execute(line);
        }

        static Vector3Int Cell(Vector3 p)
        {
            // Flooring rather than casting keeps negative coordinates in the right cell: x = -0.5
            // gives cell -1, while a plain int cast would give 0.
            return new Vector3Int((int)System.Math.Floor(p.x), (int)System.Math.Floor(p.y), 0);
        }

        static bool On(string name)
        {
            // Spots and buttons count as on by Button.interactable, not by being active, so a
            // visible but greyed spot reads as off.
            return Find(name).GetComponent<Button>().interactable;
        }

        [Fact]
        public void LockedSpotShowsItsNeedsAndCoinsUnlockItThenTheMarkerTravelsThere()
        {
            // In a fresh scene the forest spot is locked and needs three of an item the player
            // holds none of. The item unlock is off, while the coin unlock, costing 50 of the 100
            // coins held, is on.
            Run("dig_map", "click spot_forest");
            Assert.Equal("森林", Text("locName"));
            Assert.Equal(new[] { "大量 的 树木", "少量 的 小动物" }, new[] { Text("desc1"), Text("desc2") });
            Assert.False(Find("desc3").activeSelf);
            Assert.Equal(new[] { "木头  X3", "木头  X0", "50 金币", "100 金币" }, new[] { Text("need1"), Text("have1"), Text("coinCost"), Text("coins") });
            Assert.False(On("btn_Unlock"));
            Assert.True(On("btn_UnlockCoin"));
            Assert.False(On("spot_mountain"));

            // Paying leaves 100 - 50 = 50 coins and replaces the unlock panel with the enter
            // panel.
            Do("click btn_UnlockCoin");
            Assert.Equal("50", Text("money"));
            Assert.True(Find("enterPanel").activeSelf);
            Assert.False(Find("unlockPanel").activeSelf);
            // The 1.5 second wait lets the marker finish travelling before its position is
            // compared with the spot's.
            Do("click btn_Enter\nwait 1.5");
            Assert.Equal(Find("spot_forest").transform.position, Find("marker").transform.position);
            Assert.Equal("visited", Find("spot_forest").GetComponent<Image>().sprite.name);
            Assert.True(On("spot_mountain"));
            // Once the player stands on forest, the spots next to home are off and mountain is on,
            // so which spots are on follows the current spot.
            Assert.False(On("spot_home") || On("spot_river"));
            Assert.False(Find("map").activeSelf);

            // Mountain costs 80 coins. With 50 left, the coin button stays off and no money is
            // taken.
            Do("click btn_Map\nclick spot_mountain\nclick btn_UnlockCoin");
            Assert.False(On("btn_UnlockCoin"));
            Assert.Equal(new[] { "50", "80 金币", "50 金币" }, new[] { Text("money"), Text("coinCost"), Text("coins") });
        }

        [Fact]
        public void HomeSpotStartsSelectedWithItsNextSpotsOn()
        {
            Run("dig_map");
            Assert.True(On("spot_home") && On("spot_forest") && On("spot_river"));
            Assert.False(On("spot_grassland") || On("spot_end"));
            Assert.False(Find("spotInfo").activeSelf);
        }

        [Fact]
        public void ItemsUnlockWhenOwnedAndAreConsumedAndTheEndSpotFinishesTheChapter()
        {
            // The wait of more than two seconds gives the package time to fill (the cooking test
            // shows 100 of each item after the same wait). The second click on river then finds
            // the item unlock available.
            Run("dig_map", "click spot_river\nwait 2.1\nclick spot_river");
            Assert.True(On("btn_Unlock"));
            Do("click btn_Unlock");
            // The item unlock takes the needed items out of the package, leaving 97.
            Assert.Equal("草  X97", Text("item13"));
            // Each pass enters the current spot, goes back to the map and item-unlocks the next
            // spot in the chain, ending at the end spot.
            foreach (var spot in new[] { "spot_grassland", "spot_mine", "spot_end" })
                Do("click btn_Enter\nwait 2\nclick btn_Map\nclick " + spot + "\nclick btn_Unlock");
            Assert.True(Find("finalText").activeSelf);
            Assert.False(Find("desc1").activeSelf);
            // Entering the end spot sets hasFinishDigFloor to 1 and switches to the DigFloorEnd
            // scene after the wait.
            Do("click btn_Enter\nwait 2.5");
            Assert.Equal(1, PlayerPrefs.GetInt("hasFinishDigFloor"));
            Assert.Equal("DigFloorEnd", Host.ActiveSceneName);

            Do("click btn_NextWeek\nwait 0.6");
            Assert.Equal("home", Host.ActiveSceneName);
        }

        [Fact]
        public void EnteringANewSpotRebuildsTheGroundAndAddsFood()
        {
            Run("dig_map", EnterHome);
            // Home builds 8 + 12 + 3 + 58 = 81 ground cells. The food shows 140 after a gain of
            // 120, so it started at 20.
            Assert.Equal(new[] { 8, 12, 3, 58 }, new[] { "tree", "grass", "water", "empty" }.Select(k => Cells(k).Count));
            Assert.Equal("140", Text("food"));
            Assert.Equal("食物增加 120", Text("info"));
            Assert.Equal(0f, PlayerPrefs.GetFloat("digEmo"));
            var tree = Cells("tree")[0];
            var floor = Find("ground").GetComponent<Tilemap>();
            // Each ground child has a tile of the same clone name at its floored cell, so objects
            // and tiles are kept in step.
            Assert.Equal("tree(Clone)", floor.GetTile(Cell(tree)).name);

            // Re-entering home, which was already visited, neither adds food nor rebuilds the
            // ground: food stays 140 and the first tree is still in place.
            Do("click btn_Map\n" + EnterHome);
            Assert.Equal("140", Text("food"));
            Assert.Contains(tree, Cells("tree"));

            // Entering a new spot rebuilds the ground with the same total of 16 + 8 + 0 + 57 = 81
            // cells, raises digEmo to 4 and adds another 120 food: 140 + 120 = 260.
            Do("click btn_Map\nclick spot_river\nclick btn_UnlockCoin\nclick btn_Enter\nwait 1.5");
            Assert.Equal(new[] { 16, 8, 0, 57 }, new[] { "water", "grass", "tree", "empty" }.Select(k => Cells(k).Count));
            Assert.Equal(4f, PlayerPrefs.GetFloat("digEmo"));
            Assert.Equal("260", Text("food"));
        }

        [Fact]
        public void DiggingATileShowsItsDropsThenTakesFoodAndPutsADropInThePackage()
        {
            Run("dig_map", EnterHome);
            var tree = Cells("tree")[0];
            // A press and release on the tree's world position selects that tile and opens its dig
            // info.
            Do(Mouse(tree));
            Assert.Equal(new[] { "获得 木头  60%", "获得 树枝  30%", "获得 果子  10%" }, new[] { Text("drop1"), Text("drop2"), Text("drop3") });
            Assert.Equal("树木 (挖掘消耗食物8)", Text("digDesc"));
            Assert.Equal("挖掘", Text("btn_Dig"));

            Do("click btn_Dig");
            // Digging a tree costs 8 food: 140 - 8 = 132.
            Assert.Equal("132", Text("food"));
            // Exactly one of the three listed drops shows up, with a count of 1, so a dig gives a
            // single drop.
            Assert.Equal(1, new[] { "木头  X1", "树枝  X1", "果子  X1" }.Count(t => new[] { Text("item1"), Text("item2"), Text("item3") }.Contains(t)));
            Assert.DoesNotContain(tree, Cells("tree"));
            // The dig removes both the child object and the tile.
            Assert.Null(Find("ground").GetComponent<Tilemap>().GetTile(Cell(tree)));
            Assert.False(Find("digInfo").activeSelf);
        }

        [Fact]
        public void DiggingIsRefusedWhenShortOfFoodAndEmptyGroundHasNoDigButton()
        {
            Run("dig_map", EnterHome);
            // Digs every tree and grass tile and two of the three water tiles. This leaves 8 food,
            // which is less than the next water dig costs.
            foreach (var p in Cells("tree").Concat(Cells("grass")).Concat(Cells("water").Take(2))) Do(Mouse(p) + "\nclick btn_Dig");
            Assert.Equal("8", Text("food"));
            Do(Mouse(Cells("water")[0]));
            // When food runs short, the dig button shows the short-of-food text and is off.
            // Clicking it anyway leaves the last water tile in place.
            Assert.Equal("食物不够", Text("btn_Dig"));
            Assert.False(On("btn_Dig"));
            Do("click btn_Dig");
            Assert.Single(Cells("water"));

            // Empty ground still opens the info panel but hides the dig button.
            Do(Mouse(Cells("empty")[0]));
            Assert.True(Find("digInfo").activeSelf);
            Assert.False(Find("btn_Dig").activeSelf);
            // Moving the mouse to a point away from the ground closes the info panel.
            Do("mouse 20 20");
            Assert.False(Find("digInfo").activeSelf);
        }

        [Fact]
        public void SkillsLowerTheDigCost()
        {
            // Skill13 lowers the tree dig cost from 8 to 5. Adding Skill11 brings grass down to 3.
            Run("dig_map", EnterHome + "\nclick btn_Skill13");
            Do(Mouse(Cells("tree")[0]));
            Assert.Equal("树木 (挖掘消耗食物5)", Text("digDesc"));
            Do("click btn_Skill11\n" + Mouse(Cells("grass")[0]));
            Assert.Equal("草地 (挖掘消耗食物3)", Text("digDesc"));
        }

        [Fact]
        public void CookingNeedsTheIngredientsConsumesThemAndAddsFood()
        {
            // Menu1 needs an ingredient the player does not hold yet, so the cook button is off.
            // Menu3 stays hidden until a skill opens it.
            Run("dig_map", "click btn_Cook\nclick menu1");
            Assert.Equal("烤小鱼\n效果: \n 增加 30食物 \n消耗:\n 小鱼 X1\n", Text("operateText"));
            Assert.False(On("btn_DoCook"));
            Assert.False(Find("menu3").activeSelf);

            Do("wait 2.1");
            Assert.Equal(new[] { "木头  X100", "皮毛  X100" }, new[] { Text("item1"), Text("item18") });
            Do("click menu2");
            Assert.True(On("btn_DoCook"));
            // Cooking menu2 uses one big fish (100 to 99) and adds 60 food to the starting 20,
            // giving 80.
            Do("click btn_DoCook");
            Assert.Equal("大鱼  X99", Text("item11"));
            Assert.Equal("80", Text("food"));
            Assert.Equal("食物增加 60", Text("info"));
        }

        [Fact]
        public void CookSkillsOpenMoreMenusAndRaiseTheMultiplier()
        {
            // Skills 22, 23 and 25 open menu6, whose text shows 180 food. Closing and reopening
            // the cook panel rebuilds the menu list.
            Run("dig_map", "click btn_Cook\nclick btn_Skill22\nclick btn_Skill23\nclick btn_Skill25\nclick btn_CookClose");
            Assert.False(Find("cook").activeSelf);
            Do("click btn_Cook\nclick menu6");
            Assert.True(Find("menu6").activeSelf);
            Assert.StartsWith("海陆大餐\n效果: \n 增加 180食物", Text("operateText"));
            Assert.EndsWith("大鱼 X1\n大肉 X1\n", Text("operateText"));

            // After Skill21 and a reopen, menu3 is still hidden.
            Do("click btn_Skill21\nclick btn_CookClose\nclick btn_Cook");
            Assert.False(Find("menu3").activeSelf);
        }
    }
}
