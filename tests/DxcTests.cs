/*
 * Drives the dxc scene, where the player steps between tiles that hold items, stairs, NPCs, a
 * repair spot and card fights, and checks positions, texts, sword data and PlayerPrefs. Movement
 * is written as Steps strings that click a direction and wait out the half-second step lock. Many
 * tests chain a fixed route to reach a given tile. SlimeWithCard is the fight sequence that beats
 * the first slime with card0. Several tests read the "show" dumps that Run returns, and some split
 * them on the scene header to look at a single dump.
 */
using System.Linq;
using DXC;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    public class DxcTests
    {
        /// <summary>
        /// Picks card0 and attacks twice, waiting out each round, to win the slime fight for 10
        /// gold. The repair test shows it leaves the sword at 2 of 4 endurance.
        /// </summary>
        const string SlimeWithCard = "click card0\nclick btn_Attack\nwait 2.1\nclick btn_Attack\nwait 3.5\n";

        /// <summary>One step per letter (U, D, L, R), each followed by the 0.5 s lock.</summary>
        static string Steps(string dirs)
        {
            // Any letter other than U, D or L becomes a Right step.
            return string.Concat(dirs.Select(d => "click btn_" + (d == 'U' ? "Up" : d == 'D' ? "Down" : d == 'L' ? "Left" : "Right") + "\nwait 0.5\n"));
        }

        static SwordData Sword(string name)
        {
            return Find("Player").GetComponent<DXCPlayerData>().swordList.Find(s => s.itemName == name);
        }

        [Fact]
        public void StepsMoveOneTileThenLockAndWallsBlock()
        {
            // The player starts at (0.5, 0.5). The down press and the second left, sent inside the
            // step lock, do not move it, so it ends at (-0.5, 0.5). Of the three up presses only
            // two move it, reaching (-0.5, 2.5), so a wall stops one.
            var output = Run("dxc", "key down\nclick btn_Left\nclick btn_Left\nshow\nwait 0.5\nkey up\nwait 0.5\nkey up\nwait 0.5\nkey up\nwait 0.5\nshow");
            Assert.Contains("Player (-0.5, 0.5)", output);
            Assert.Contains("Player (-0.5, 2.5)", output);
            Assert.Equal("10/10", Text("hpText"));
            Assert.Equal("3", Text("attackText"));
            Assert.Equal("0", Text("goldText"));
            Assert.Equal("第1层", Text("floorText"));
        }

        [Fact]
        public void ItemsGiveTheSwordHpAndGoldAndClearTheirTiles()
        {
            // The first three right steps pick up, in order, the sword, the hp item and a chest
            // worth 3 gold. The hp text still reads 10/10.
            var output = Run("dxc", Steps("R") + "show\n" + Steps("RR") + "show");
            Assert.Contains("[fmod] getItemSound play", output);
            Assert.Contains("infoText (0, 0) \"获得 普通的剑\"\n", output);
            Assert.Contains("infoText (0, 0) \"生命 + 5\"\n", output);
            Assert.Contains("infoText (0, 0) \"获得 3金币\"\n", output);
            Assert.True(Sword("普通的剑").isGet);
            Assert.Equal("10/10", Text("hpText"));
            Assert.Equal("3", Text("goldText"));
            Assert.DoesNotContain(Host.SceneObjects(), o => o.name == "chest(Clone)" || o.name == "普通的剑(Clone)");

            // A fresh run resets the scene. Setting the chest's addGold to 7 before reaching it
            // shows that the gold comes from that field.
            Run("dxc");
            Find("chest(Clone)").GetComponent<Chest>().addGold = 7;
            foreach (var line in Steps("RRR").Split('\n')) Example.Commands.Execute(line);
            Assert.Equal("7", Text("goldText"));
        }

        [Fact]
        public void StairsChangeTheFloorAndPutThePlayerOnTheOtherStair()
        {
            // L, D, L reaches the stair down to floor 2 at (2, -1). R then L climbs back to floor
            // 1 at (-2, -1), with only floor1 active.
            var output = Run("dxc", Steps("LDL") + "show\n" + Steps("RL") + "show");
            Assert.Contains("floorText (0, 0) \"第2层\"\n", output);
            Assert.Contains("Player (2, -1)", output);
            Assert.Equal("第1层", Text("floorText"));
            Assert.Equal(new Vector3(-2, -1), Find("Player").transform.position);
            Assert.True(Find("floor1").activeSelf);
            Assert.False(Find("floor2").activeSelf);
        }

        [Fact]
        public void NpcsDoTheirActionForGold()
        {
            // The slime pays 10 gold. Ending with 5 means the two accepted talks cost 5 in total,
            // and one of them raised hp to 15/15.
            Run("dxc", Steps("RLLL") + SlimeWithCard + Steps("RU") + "click btn_Yes\n" + Steps("RU") + "click btn_Yes\n" + Steps("R"));
            Assert.Equal("15/15", Text("hpText"));
            Assert.Equal("5", Text("goldText"));
            Assert.Equal(2, Sword("普通的剑").currentEndurance);
            // The blacksmith takes 3 of the 10 gold, leaving 7, and restores the sword from 2 to 4
            // endurance.
            var output = Run("dxc", Steps("RLLL") + SlimeWithCard + Steps("RRRU") + "show\nclick btn_Yes");
            Assert.Contains("talkText (0, 0) \"铁匠：3金币修好所有的剑，修吗？\"", output);
            Assert.Equal("7", Text("goldText"));
            Assert.Equal(4, Sword("普通的剑").currentEndurance);
        }

        [Fact]
        public void NpcsDoNothingWhenShortOfGoldAndNoClosesTheTalk()
        {
            // With 0 gold, accepting the doctor changes neither gold nor hp. No then closes the
            // talk panel.
            var output = Run("dxc", Steps("U") + "show\nclick btn_Yes\n" + Steps("RU") + "click btn_No");
            Assert.Contains("talkText (0, 0) \"医生：2金币恢复5点生命，治疗吗？\"", output);
            Assert.Equal("0", Text("goldText"));
            Assert.Equal("10/10", Text("hpText"));
            Assert.Equal(10, Find("Player").GetComponent<DXCPlayerData>().maxHp);
            Assert.False(Find("talkPanel").activeSelf);
        }

        [Fact]
        public void RepairPanelRestoresADamagedSwordForFiveGold()
        {
            // Repairing costs 5. Ending with 8 gold means 13 were held at the repair, and the
            // sword goes from 2/4 back to 4/4.
            var output = Run("dxc", Steps("RLLL") + SlimeWithCard + Steps("RRRRU") + "show\nclick btn_Repair0\nclick btn_RepairNo");
            Assert.Contains("Text (0, 0) \"普通的剑 耐久:2/4\"", output);
            Assert.Equal(4, Sword("普通的剑").currentEndurance);
            Assert.Equal("8", Text("goldText"));
            Assert.False(Find("btn_Repair0").activeSelf);
            Assert.False(Find("repairPanel").activeSelf);
        }

        [Fact]
        public void FightWithACardWinsGoldAndClearsTheTile()
        {
            var output = Run("dxc", Steps("RLLL") + "click card0\nwait 0.5\nshow\nclick btn_Attack\nwait 2.1\nshow\nclick btn_Attack\nwait 2\nshow\nwait 1.5\nshow\n" + Steps("UL") + "show");
            // Element 0 holds whatever comes before the first dump, so shows[n] is the nth show.
            // Here 4 is after the fight closes and 5 is after stepping on to the next fight.
            var shows = output.Split("[scene dxc]");
            Assert.Contains("enemyName (0, 0) \"史莱姆\"", output);
            Assert.Contains("card0 (-300, -240) image=card [on]", output);
            Assert.Contains("playerAttackText (0, 0) \"6\"", output);
            // The card attack of 6 takes the slime from 8 to 8 - 6 = 2 hp.
            Assert.Contains("enemyHpText (0, 0) \"2/8\"", output);
            Assert.Contains("enduranceText (-300, -240) \"耐久3/4\"", output);
            Assert.Contains("playerHpText (0, 0) \"8/10\"", output);
            Assert.Contains("success (0, 0) image=victory", output);
            Assert.Contains("playerWin (0, 0) image=playerWin", output);
            Assert.Contains("\"获得 10金币\"", output);
            Assert.Equal("10", Text("goldText"));
            Assert.DoesNotContain("fightPanel", shows[4]);
            Assert.DoesNotContain("slime(Clone)", shows[4]);
            Assert.Contains("enemyFighter (200, 0) image=skeleton", shows[5]);
            Assert.Contains("card0 (-300, -300)", shows[5]);
            Assert.DoesNotContain("playerWin", shows[5]);
        }

        [Fact]
        public void CardsAtNoEnduranceDropAndTheGodSwordWeakens()
        {
            // Card1 reaches 0 of 2 endurance and drops from y -240 to -273, turned off. Card2 adds
            // 10 to the base attack of 3, giving 13, which brings the 30 hp enemy to 0.
            var output = Run("dxc", Steps("RDRLULLU") + "click btn_Left\nclick card1\nclick card2\nclick btn_Attack\nwait 2.1\nclick btn_Attack\nwait 1.2\nshow");
            Assert.Contains("card1 (-100, -273) image=card [off]", output);
            Assert.Contains("enduranceText (-100, -273) \"耐久0/2\"", output);
            Assert.Contains("addAttackText (100, -240) \"攻击+10\"", output);
            Assert.Contains("playerAttackText (0, 0) \"13\"", output);
            Assert.Contains("enemyHpText (0, 0) \"0/30\"", output);
        }

        [Fact]
        public void LosingShowsTheFailPanelWhoseButtonReloadsAndLeaveCloses()
        {
            // Losing brings hp to 0 and shows the fail panel without the attack button. Restart
            // reloads the player at (0.5, 0.5) with 10/10 hp.
            var output = Run("dxc", Steps("LUL") + "click btn_Attack\nwait 2.1\nclick btn_Attack\nwait 2.1\nshow\nclick btn_Restart\nwait 0.1");
            Assert.Contains("playerHpText (0, 0) \"0/10\"", output);
            Assert.Contains("failPanel (0, 0)", output);
            Assert.DoesNotContain("btn_Attack", output.Split("[scene dxc]")[1]);
            Assert.Contains("[playmaker] broadcast global/gameOver", output);
            Assert.Equal("10/10", Text("hpText"));
            Assert.Equal(new Vector3(0.5f, 0.5f), Find("Player").transform.position);

            // Leave closes the fight and leaves the slime on its tile.
            Run("dxc", Steps("LL") + "click btn_Leave");
            Assert.False(Find("fightPanel").activeSelf);
            Assert.Contains(Host.SceneObjects(), o => o.name == "slime(Clone)");
        }

        [Fact]
        public void BossDeathPlaysItsCutSceneAndConversation()
        {
            // The first prefs dump, taken before the dialogue ends, shows dxcEmo at 1. After end
            // it reads 0 and the cut scene is hidden again.
            var output = Run("dxc", Steps("LDLU") + "click btn_Attack\nwait 3.6\nshow\nwait 2\nshow\nprefs\nend\nprefs");
            Assert.Contains("ageText (0, 0) \"我12岁, 她18岁。\"", output);
            Assert.Contains("  cutScene1 (0, 0) image=cutScene1\n", output);
            Assert.Contains("[dialogue] age12\n", output);
            Assert.Contains("dxcEmo = 1", output);
            Assert.Equal(0, PlayerPrefs.GetFloat("dxcEmo"));
            Assert.False(Find("cutScene1").activeSelf);

            // The second boss's death plays cut scene 8 and its dialogue, sets DXC_hasFinished and
            // returns to home without any exception line.
            output = Run("dxc", Steps("LDLRR") + "click btn_Attack\nwait 2.1\nclick btn_Attack\nwait 5.6\nshow\nend\nwait 0.6");
            Assert.Contains("  cutScene8 (0, 0) image=cutScene8\n", output);
            Assert.Contains("[dialogue] age26\n", output);
            Assert.DoesNotContain("[exception]", output);
            Assert.Equal(1, PlayerPrefs.GetInt("DXC_hasFinished"));
            Assert.Equal("home", Host.ActiveSceneName);
        }

        [Fact]
        public void SoundNumChangePlaysThatVoice()
        {
            // Setting the soundNum Lua variable sets the vocal parameter to that number and then
            // plays the voice.
            var output = Run("dxc", "call DialogueLua.SetVariable soundNum 3");
            Assert.Contains("[fmod] voice dxc_vocal = 3\n[fmod] voice play", output);
        }
    }
}
