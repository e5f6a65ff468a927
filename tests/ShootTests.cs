/*
 * Drives the shoot scene, a stage shooter, by aiming the mouse at live enemies, and checks firing,
 * weapons, damage, stage flow, bosses, endings and upgrades. Everything the runner prints goes
 * into log: Start appends Run's output, and Do captures the console while its commands run. Tests
 * can therefore search for dialogue names and messages from every step. Alive lists living
 * non-bullet enemies, and Aim presses on the lowest one until a condition holds. Wait polls in
 * small time steps and Skip moves one stage per call. Aim and Wait are bounded, so an unmet
 * condition ends the loop and the assertion after it fails.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Shoot;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    public class ShootTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the log starts empty each time and builds
        /// up across that test's Start and Do calls.
        /// </summary>
        readonly StringBuilder log = new StringBuilder();

        static PlayerManager Player { get { return PlayerManager.Instance; } }

        static bool Has(string name) { return Host.SceneObjects().Any(o => o.name == name); }

        /// <summary>
        /// GetComponentInChildren also checks the button object itself, so this reads the first
        /// Text found on it or beneath it.
        /// </summary>
        static string Label(string button) { return Find(button).GetComponentInChildren<Text>().text; }

        static bool On(string button) { return Find(button).GetComponent<Button>().interactable; }

        void Start(string scene, string commands = "") { log.Append(Run(scene, commands)); }

        /// <summary>
        /// Run returns its output, but single commands print to the console. This redirects the
        /// console for the commands and restores it in finally, even when a command throws.
        /// </summary>
        void Do(string commands)
        {
            var old = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try { foreach (var line in commands.Split('\n')) Example.Commands.Execute(line); }
            finally { Console.SetOut(old); }
            log.Append(output);
        }

        static EnemyManager[] Alive(Func<EnemyManager, bool> which = null)
        {
            // Enemies still above 0 hp that are not bullets. A null filter keeps them all.
            return Host.FindAll<EnemyManager>().Where(e => e.hp > 0 && !e.isBullet && (which == null || which(e))).ToArray();
        }

        void Mouse(Component target, string then)
        {
            var p = target.transform.position;
            Do(string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}\n{2}", p.x, p.y, then));
        }

        /// <summary>Holds the mouse on the lowest living enemy (of those chosen) until done, then
        /// releases.</summary>
        void Aim(Func<bool> done, Func<EnemyManager, bool> which = null)
        {
            // At most 250 rounds of 0.1 seconds, 25 seconds of game time. Each round picks the
            // living enemy with the lowest y, usually the closest to the player. With none alive
            // it releases and waits, and the final release leaves the mouse up for later commands.
            for (int i = 0; i < 250 && !done(); i++)
            {
                var e = Alive(which).OrderBy(m => m.transform.position.y).FirstOrDefault();
                if (e == null) Do("release\nwait 0.1");
                else Mouse(e, "wait 0.1");
            }
            Do("release");
        }

        void Wait(Func<bool> done)
        {
            // At most 2000 × 0.02 = 40 seconds of game time.
            for (int i = 0; i < 2000 && !done(); i++) Do("wait 0.02");
        }

        void Skip(int stages)
        {
            // Each call moves on one stage from 1-1: Skip(3) gives 2-1, Skip(5) gives 2-3 and
            // Skip(8) gives 3-3.
            for (int i = 0; i < stages; i++) Do("call LevelController LevelController.LoadNextLevel");
        }

        /// <summary>Stage 1-1: its dialogue ended, both enemies shot, the win panel waited for.</summary>
        void WinFirstStage()
        {
            // "end" closes the stage's opening dialogue. The stage is won after two kills, and the
            // 2.1 second wait lets the win panel appear.
            Start("shoot", "end");
            Aim(() => Find("LevelController").GetComponent<LevelController>().hasDeadEnemy >= 2);
            Do("wait 2.1");
        }

        /// <summary>Stage 1-1 until its first enemy reaches the player (the second is 0.6 s or more behind).</summary>
        EnemyManager FirstContact(Action<EnemyManager> before = null)
        {
            // Waits for the first enemy, lets the caller act on it, then waits until the player's
            // hp falls below its starting 5.
            Start("shoot", "end");
            Wait(() => Alive().Any());
            var first = Alive()[0];
            before?.Invoke(first);
            Wait(() => Player.playerHp < 5);
            return first;
        }

        [Fact]
        public void H1_HoldingTheMouseFiresSpendsEnergyLocksAndReloads()
        {
            // Holding fire at (0, 2) for one second leaves energy between 4 and 6. Another 1.2
            // seconds empties it and locks the weapon. After release the gauge refills to 8 to 10
            // in 1.4 seconds but stays dimmed and locked, and it unlocks within another 0.5.
            Start("shoot", "mouse 0 2\nwait 1");
            Assert.InRange(Player.energy[0], 4, 6);
            Do("wait 1.2");
            Assert.Contains("能量耗尽", log.ToString());
            Assert.False(Player.bulletEnabled[0]);
            Do("release\nwait 1.4");
            Assert.False(Player.bulletEnabled[0]);
            Assert.InRange(Find("energy_Normal").GetComponent<Slider>().value, 8, 10);
            Assert.Equal(0.5f, Find("energy_Normal").GetComponent<CanvasGroup>().alpha);
            Assert.False(Has("bullet0(Clone)"));
            Do("wait 0.5");
            Assert.True(Player.bulletEnabled[0]);
        }

        [Fact]
        public void H2_WeaponButtonsSwitchAndThroughAndAoeBulletsWork()
        {
            // The AOE button picks weapon 1 and background bg3 and turns itself off.
            Start("shoot", "click btn_AOE");
            Assert.False(On("btn_AOE"));
            Assert.True(On("btn_Normal"));
            Assert.Equal("bg3", Find("bg").GetComponent<Image>().sprite.name);
            Assert.Equal(1f, Find("Player").GetComponent<Animator>().parameters["weapon"]);
            Assert.False(Find("btn_Through").activeSelf);
            Do("end");
            Wait(() => Alive().Any());
            Mouse(Alive()[0], "release");
            Wait(() => Has("explosion1(Clone)"));
            Do("wait 0.02");
            Assert.Equal(1.4f, Find("explosion1(Clone)").GetComponent<ExplosionManager>().radius, 3);
            Assert.NotEqual(Vector2.zero, (Vector2)Find("Main Camera").transform.position);

            WinFirstStage();
            // Upgrade up21 makes the through button available on the next stage, which is played
            // with it.
            Do("click btn_Upgrade\nclick up21\nclick btn_CloseUpgrade\nclick btn_NextLevel\nwait 0.1\nclick btn_Through");
            Assert.Equal("bg2", Find("bg").GetComponent<Image>().sprite.name);
            Wait(() => Alive().Any());
            var enemy = Alive()[0];
            float hp = enemy.hp;
            Mouse(enemy, "release");
            Assert.True(Has("mathBoom(Clone)"));
            Wait(() => enemy.hp < hp);
            Do("wait 0.2");
            // A through shot takes 2 hp and the bullet carries on more than 0.6 past the enemy.
            Assert.Equal(hp - 2, enemy.hp);
            Assert.Contains(Host.SceneObjects(), o => o.name == "bullet1(Clone)" && o.transform.position.y > enemy.transform.position.y + 0.6f);
        }

        [Fact]
        public void H2_AnAoeExplosionReachesFartherAtLevel2()
        {
            Start("shoot", "end\nclick btn_AOE");
            Wait(() => Alive().Length == 2);
            var (a, b) = (Alive()[0], Alive()[1]);
            // Both enemies are set at y = 2, 1.7 apart on x, so b lies between the level 1 and
            // level 2 reaches given below.
            a.transform.position = new Vector3(0, 2);
            b.transform.position = new Vector3(1.7f, 2);
            Player.bulletLevel[2] = 2;
            Mouse(a, "release\nwait 0.7");
            // Level 1 reaches 1.55 to the side (box 1.5 x 1.4, plus half the enemy's), level 2 1.85.
            Assert.Equal(0, b.hp);
        }

        [Fact]
        public void H3_EnemiesMoveAreHitHurtThePlayerAndShoot()
        {
            // The enemy moves down 0.5 in one second. One shot takes its 3 hp to 2, which shows
            // the hp bar at 2/3 scale.
            FirstContact(e =>
            {
                float y = e.transform.position.y;
                Do("wait 1");
                Assert.Equal(y - 0.5f, e.transform.position.y, 1);
                Assert.False(e.hpSlider.activeSelf);
                Mouse(e, "release\nwait 0.6");
                Assert.Equal(2, e.hp);
                Assert.True(e.hpSlider.activeSelf);
                Assert.Equal(2f / 3, e.hpSlider.transform.localScale.x, 3);
            });
            // On contact the shield is 0 and hp drops from 5 to 3. The shield regrows to about
            // 0.084 in 0.4 seconds.
            Assert.Equal(0, Player.shield, 2);
            Assert.Equal(3, Player.playerHp);
            Do("wait 0.4");
            Assert.Equal(0.084f, Player.shield, 2);

            Start("shoot");
            Skip(1);
            Do("wait 4");
            // In stage 1-2 an enemy bullet appears under a gun object.
            Assert.Contains(Host.SceneObjects(), o => o.name == "enemyBullet(Clone)" && o.transform.parent.name == "gun");
        }

        [Fact]
        public void H4_StagesStartWithTheirDialogueAndAreWonByKills()
        {
            // No enemies are alive until the opening dialogue ends.
            Start("shoot", "wait 2");
            Assert.Equal("1-1", Text("mission"));
            Assert.Contains("[dialogue] shoot_11", log.ToString());
            Assert.Empty(Alive());
            WinFirstStage();
            // Winning 1-1 leaves 3 money and sets shootEmo to 1.
            Assert.Equal("3", Text("money"));
            Assert.True(Find("winPanel").activeSelf);
            Assert.Equal(1f, PlayerPrefs.GetFloat("shootEmo"));
            Do("click btn_NextLevel");
            Assert.Equal("1-2", Text("mission"));
            Assert.False(Find("winPanel").activeSelf);

            // FirstContact restarts at 1-1 and costs hp. Skipping to 2-1 brings it back to 5, and
            // ending 2-1's dialogue sets shootEmo to 2.
            FirstContact();
            Skip(3);
            Assert.Equal("2-1", Text("mission"));
            Assert.Equal(5, Player.playerHp);
            Do("end\nwait 0.1");
            Assert.Equal(2f, PlayerPrefs.GetFloat("shootEmo"));
        }

        [Fact]
        public void H4_AStageWonWhileItsBossIsQueuedLeavesTheNextOneSpawning()
        {
            Start("shoot");
            Skip(2);
            var level = Find("LevelController").GetComponent<LevelController>();
            Wait(() => level.currentBuildEnemyList.Count == 0);
            // Stage 1-3's queue has emptied. Two EnemyDead calls win it, and the next stage's
            // queue still empties below 2 within 3 seconds.
            Do("call LevelController LevelController.EnemyDead\ncall LevelController LevelController.EnemyDead");
            Skip(1);
            Do("end\nwait 3");
            Assert.Equal("2-1", Text("mission"));
            Assert.True(level.currentBuildEnemyList.Count < 2);
        }

        [Fact]
        public void H5_Boss23SplitsIntoShadowsAndBoss33SummonsWaves()
        {
            Start("shoot");
            Skip(5);
            Wait(() => Alive(e => e.isBoss).Any());
            var boss = Alive(e => e.isBoss)[0];
            var minion = Alive(e => !e.isBoss)[0];
            // The minion is stopped and moved aside so that Aim hits only the boss or its shadows.
            // The minion must come through the split untouched.
            minion.moveSpeed = 0;
            minion.transform.position = new Vector3(-7, 2);
            Aim(() => !boss.gameObject.activeSelf, e => e == boss);
            Assert.Equal(2, Alive(e => e.isShadow).Length);
            // Killing both shadows brings the boss back at x 0 with speed 0.4 and its hp bar
            // showing.
            Aim(() => boss.gameObject.activeSelf, e => e.isShadow);
            Assert.Equal(0, boss.transform.position.x);
            Assert.Equal(0.4f, boss.moveSpeed, 3);
            Assert.True(boss.hpSlider.activeSelf);
            Assert.Equal(new Vector3(-7, 2), minion.transform.position);
            Assert.Equal(0, minion.moveSpeed);

            Start("shoot");
            Skip(8);
            Wait(() => Alive(e => e.isBoss).Any());
            boss = Alive(e => e.isBoss)[0];
            Wait(() => boss.transform.position.y <= 1.3f);
            Do("wait 1");
            // The 3-3 boss stops at y 1.3. At 4 hp or less it has 10 call points and slows to 0.1.
            Assert.Equal(1.3f, boss.transform.position.y, 1);
            Aim(() => boss.hp <= 4, e => e == boss);
            Do("wait 0.2");
            Assert.Equal(10, boss.callPointParent.childCount);
            Assert.Equal(0.1f, boss.moveSpeed);
        }

        [Fact]
        public void H6_FailureSendsTheGirlOffAndReloadGoesHome()
        {
            // Entering shoot from home and ending the dialogue, the stage is left to fail. The
            // girl runs, the target area hides and no win panel follows.
            Start("home", "call SceneManager.LoadScene shoot\nwait 0.1\nend");
            Wait(() => Find("failedPopup").activeSelf);
            Assert.Equal(5, Player.playerHp);
            Assert.True(Find("GIRL").GetComponent<GIRL>().run);
            Assert.False(Find("targetArea").activeSelf);
            Do("wait 3");
            Assert.False(Find("winPanel").activeSelf);
            // Reload returns to home with no Player left.
            Do("click btn_Reload\nwait 0.1");
            Assert.Equal("home", Host.ActiveSceneName);
            Assert.True(Find("soundBtn").activeSelf);
            Assert.False(Has("Player"));
        }

        [Fact]
        public void H6_Stage33EndsSadOnAWinAndHappyOnALoss()
        {
            Start("shoot");
            Skip(8);
            // Shooting everything except shadows in 3-3 reaches the sad ending with shootEmo 4.
            // Ending it sets hasFinishStudy, broadcasts the lasting fade and goes home.
            Aim(() => log.ToString().Contains("study_sadEnd"), e => !e.isShadow);
            Assert.Equal(4f, PlayerPrefs.GetFloat("shootEmo"));
            Do("end\nwait 0.6");
            Assert.Equal(1, PlayerPrefs.GetInt("hasFinishStudy"));
            Assert.Contains("[playmaker] broadcast global/fadeWhite/forever", log.ToString());
            Assert.Equal("home", Host.ActiveSceneName);

            Start("shoot");
            Skip(8);
            Wait(() => Alive(e => e.isBoss).Any());
            // Taking the boss below 10 hp and then waiting leads to the happy ending with shootEmo
            // 5, and the girl does not run.
            Aim(() => Alive(e => e.isBoss)[0].hp < 10, e => e.isBoss);
            Wait(() => log.ToString().Contains("study_happyEnd"));
            Assert.Equal(5f, PlayerPrefs.GetFloat("shootEmo"));
            Assert.Equal(1, PlayerPrefs.GetInt("hasFinishStudy"));
            Assert.False(Find("GIRL").GetComponent<GIRL>().run);
            Do("end\nwait 0.6");
            Assert.Equal("home", Host.ActiveSceneName);
        }

        [Fact]
        public void H6_LosingStage33WhileEnemiesStillSpawnKeepsTheHappyEndingMood()
        {
            Start("shoot");
            Skip(8);
            // Hp is set through the property straight after 3-3 loads, while enemies are still
            // queued, and shootEmo still ends at 5.
            Player.PlayerHp = 0;
            Do("wait 0.1");
            Assert.Equal(5f, PlayerPrefs.GetFloat("shootEmo"));
        }

        [Fact]
        public void H6_LoadingShootAgainLeavesOnePlayerAndOneUpgradeCanvas()
        {
            const string upgrade = "call WinPanelController WinPanelController.ClickUpgradeBtn";
            // The upgrade call before and after reloading shoot leaves a single Player and a
            // single UpdateCanvas.
            Start("shoot", upgrade + "\ncall SceneManager.LoadScene shoot\nwait 0.1\n" + upgrade);
            Assert.Single(Host.SceneObjects(), o => o.name == "Player");
            Assert.Single(Host.SceneObjects(), o => o.name == "UpdateCanvas");
        }

        [Fact]
        public void H7_UpgradesRaiseLevelsAndStatsUntilMoneyRunsOut()
        {
            WinFirstStage();
            Do("click btn_Upgrade");
            // After the first win, stat 11 shows level 1 and its button 1/3, while up22 is still
            // locked.
            Assert.Equal("Lv.1", Text("lv1"));
            Assert.Equal("-1", Text("cost22"));
            Assert.Equal("-2", Text("cost13"));
            Assert.Equal("1/3", Label("up11"));
            Assert.Equal("尚未解锁", Label("up22"));
            // Two more buys fill stat 11, giving attack 3 and shoot rate 0.1. Up31 then spends the
            // last money for 7 max hp and AOE level 2, so up32 is refused.
            Do("click up11\nclick up11");
            Assert.Equal("已经满级", Label("up11"));
            Assert.False(On("up11"));
            Assert.Equal(3, Player.attack[0]);
            Assert.Equal(0.1f, Player.shootRate[0], 3);
            Do("click up31");
            Assert.Equal("0", Text("money"));
            Assert.Equal(7, Player.maxHp);
            Assert.Equal(2, Player.bulletLevel[2]);
            Do("click up32");
            Assert.Equal("钱不够！", Label("up32"));
            Assert.False(On("up32"));
            Assert.Equal(3, Player.maxShield);
        }

        [Fact]
        public void H8_TabsAndTheGeneratorsOwnSpawns()
        {
            // Tab2 shows page2 and hides page3. On stage 1-2 the generator's counts1[1] is 0 after
            // 2.5 seconds.
            Start("shoot", "click tab2");
            Assert.True(Find("tab2").GetComponent<Image>().enabled);
            Assert.True(Find("page2").activeSelf);
            Assert.False(Find("page3").activeSelf);
            Skip(1);
            Do("wait 2.5");
            Assert.Equal(0, Find("EnemyGenerator").GetComponent<EnemyGenerator>().counts1[1]);
        }

        [Fact]
        public void H8_TheKeptGeneratorSpawnsAgainWhenTheMissionIsReplayed()
        {
            Start("home", "call SceneManager.LoadScene shoot\nwait 0.1");
            Skip(1);
            // ReloadScene and a fresh load of shoot replay the mission, and the generator that was
            // kept still spawns enemy1.
            Do("wait 2.5\ncall Player PlayerManager.ReloadScene\nwait 0.1\ncall SceneManager.LoadScene shoot\nwait 0.1");
            Skip(1);
            Do("wait 2.5");
            Assert.True(Has("enemy1(Clone)"));
        }

        [Fact]
        public void H8_AKilledEnemyIsDestroyedWhenItsDeathClipEnds()
        {
            Start("shoot", "end");
            Wait(() => Alive().Any());
            var enemy = Alive()[0];
            Aim(() => enemy.hp <= 0, e => e == enemy);
            Do("wait 0.5");
            // Unity's overloaded == treats a destroyed object as null, so this checks the enemy
            // was destroyed within 0.5 seconds.
            Assert.True(enemy == null);
        }
    }
}
