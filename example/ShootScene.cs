using System.Collections.Generic;
using FMODUnity;
using PixelCrushers.DialogueSystem;
using Shoot;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    static partial class Scenes
    {
        /// <summary>Scene 11: the Shoot chapter: the player with its three weapons, the target area,
        /// the enemy generator with its enemies and bosses, the nine stages, the HUD, the win,
        /// failure and upgrade panels, the girl and the dialogues.</summary>
        static void Shoot()
        {
            var cam = Camera();
            cam.transform.position = new Vector3(0, 0, -10);
            cam.Add<CameraCtrl>();
            Go("EventManager").Add<EventManager>();
            // The target area is centred at (0, 1) and measures 17.8 by 7.
            var target = Go("targetArea", null, 0, 1, "Shoot_targetArea");
            target.Box(17.8f, 7);
            Go("explosions", tag: "Shoot_ExplosionParent");

            var canvas = Go("Canvas");
            var bg = Image("bg", canvas, "bg1");
            var hp = Slider("hpSlider", canvas, 5);
            var shield = Slider("shieldSlider", canvas, 3);
            var money = Text("money", canvas, "0");
            var mission = Text("mission", canvas);
            var weapons = new[] { "Normal", "Through", "AOE" };
            var buttons = new Button[3];
            var energy = new Slider[3];
            var sliders = Go("energySliders", canvas);
            for (int i = 0; i < 3; i++)
            {
                buttons[i] = Button("btn_" + weapons[i], canvas, label: weapons[i]);
                // The loop index doubles as the BulletType value, so Normal, Through, AOE must
                // keep the enum's 0, 1, 2 order. The same order indexes every per-weapon array on
                // PlayerManager.
                var type = (BulletType)i;
                buttons[i].onClick.AddListener(buttons[i].gameObject.Add<ClassBtnCtrl>(c => c.bulletType = type).BtnClick_ChangeWeapon);
                energy[i] = Slider("energy_" + weapons[i], sliders, 10);
                energy[i].gameObject.Add<CanvasGroup>();
            }
            buttons[0].interactable = false;
            sliders.Add<EnergySlidersCtrl>(e => e.energySliders = energy);

            var tabs = Go("tabs", canvas);
            var taps = tabs.Add<TapsBtnCtrl>(t => { t.tapsBtn = new Image[3]; t.panels = new GameObject[3]; });
            for (int i = 0; i < 3; i++)
            {
                // Copy of i: the lambda runs on click, after the loop, when a captured for-loop
                // variable would read 3 for every tab.
                int k = i;
                taps.tapsBtn[i] = Button("tab" + (i + 1), tabs, () => taps.tapsChange(k)).image;
                taps.panels[i] = Text("page" + (i + 1), tabs, weapons[i]).gameObject;
            }

            // Declared here so the Reload button's lambda can reach it. The lambda reads it only
            // on click, after the PlayerManager below has been assigned.
            PlayerManager pm = null;
            var win = Go("winPanel", canvas, active: false);
            var upgradeBtn = Button("btn_Upgrade", win, label: "升级");
            var nextBtn = Button("btn_NextLevel", win, label: "下一关");
            var failed = Go("failedPopup", canvas, active: false);
            failed.Add<DontShoot>(d => d.touchArea = target);
            Button("btn_Reload", failed, () => pm.ReloadScene(), "重来");

            var player = Go("Player", null, 0, -4, "player_instance");
            var point = Go("bulletPoint", player, 0, 0.6f);
            Go("body", player, tag: "Player").Box(12, 1);
            player.Add<SpriteRenderer>(s => s.sprite = Sprite("player"));
            player.Add<Animator>();
            var sfx = player.Add<StudioEventEmitter>();
            pm = player.Add<PlayerManager>(p =>
            {
                // Every array holds one entry per weapon, indexed Normal 0, Through 1, AOE 2.
                // bulletLevel 0 for Through matches the 0 that starts row 2 of the upgrade levels
                // below.
                p.bulletLevel = new[] { 1, 0, 1 };
                p.bulletSpeed = new[] { 12f, 12, 10 };
                p.shootRate = new[] { 0.2f, 0.4f, 0.5f };
                p.shootRateBase = new[] { 0.2f, 0.4f, 0.5f };
                p.shootRateRatio = new[] { -0.05f, -0.1f, -0.1f };
                p.energyCost = new[] { 1f, 2, 3 };
                p.energy = new float[3];
                p.attack = new[] { 1f, 2, 3 };
                p.attackBase = new[] { 1f, 2, 3 };
                p.attackRatio = new[] { 1f, 1, 1 };
                p.maxEnergy = new[] { 10f, 10, 9 };
                p.maxEnergyBase = new float[3];
                p.maxEnergyRatio = new[] { 5f, 5, 1 };
                p.reloadSpeed = new[] { 5f, 5, 4.5f };
                p.reloadSpeedBase = new float[3];
                p.reloadSpeedRatio = new[] { 1f, 1, 0.1f };
                p.bulletEnabled = new[] { true, true, true };
                p.bullets = new Object[] { Bullet("bullet0"), Bullet("bullet1"), Bullet("bullet2") };
                p.bullet0 = Sprites("bullet0a", "bullet0b");
                p.bullet1 = Sprites("bullet1a");
                p.bullet2 = Sprites("bullet2a");
                // With an empty trigger, the boom destroys itself 0.5 s into the clip it starts
                // with.
                p.mathBoom = Prefab(Clip(Go("mathBoom"), ""));
                p.explosionLvl1 = new Object[] { Explosion(1) };
                p.explosionLvl2 = new Object[] { Explosion(2) };
                p.explosionLvl3 = new Object[] { Explosion(3) };
                p.maxHp = 5;
                p.maxHpRatio = 2;
                p.shield = p.maxShield = 3;
                p.shieldRecover = 0.2f;
                p.playerHpSlider = hp;
                p.playerShieldSlider = shield;
                p.leftBtns = buttons;
                p.moneyText = money;
                p.missionText = mission;
                p.eng_shoot_fmod = sfx;
                p.bg = bg;
                p.bgSprites = Sprites("bg1", "bg2", "bg3");
            });

            // Built before the enemies because enemy3 fires it, with hp 1, speed 0 and attack 2.
            // The collider size set here replaces the one from Box, since set runs after it.
            var enemyBullet = Enemy("enemyBullet", 1, 0, 2, e =>
            {
                e.isBullet = true;
                e.GetComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
            });
            // Stage enemy kinds refer to this index order, where 0 is enemy1 and 5 is enemy6. Only
            // enemy3 shoots.
            var enemies = new[]
            {
                Enemy("enemy1", 3, 0.5f), Enemy("enemy2", 3, 0.5f), Enemy("enemy3", 4, 0.5f, 5, e =>
                {
                    e.isFar = true;
                    e.bulletBirthPoint = Go("gun", e.gameObject, 0, -0.6f).transform;
                    e.frequency = 2;
                    e.bulletSpeed = 2;
                    e.bulletAttack = 2;
                    e.bulletHp = 1;
                    e.enemyBullet = enemyBullet;
                }),
                Enemy("enemy4", 3, 0.5f), Enemy("enemy5", 3, 0.5f), Enemy("enemy6", 4, 0.5f),
            };
            var bosses = new[]
            {
                Enemy("boss1", 8, 0.3f, 5, e => e.isBoss = true), Enemy("boss2", 6, 0.3f, 5, e => e.isBoss = true),
                Enemy("boss3", 10, 0.1f, 5, e =>
                {
                    e.isBoss = true;
                    e.callPointParent = Go("callPoints", e.gameObject, 0, 0.87f).transform;
                    // Two summon points sit 1.5 either side of callPoints, which itself is 0.87
                    // above the boss.
                    e.callPoints = new[] { Go("call1", e.callPointParent.gameObject, -1.5f).transform, Go("call2", e.callPointParent.gameObject, 1.5f).transform };
                }),
            };
            var shadow = Enemy("shadow", 2, 0.3f, 5, e => e.isShadow = true);
            var enemyParent = Go("enemies");
            var shadowPoints = new[] { Go("shadowPoint1", null, -2, 2), Go("shadowPoint2", null, 2, 2) };
            var gen = Go("EnemyGenerator");
            gen.Add<EnemyGenerator>(g =>
            {
                // Both spawn corners sit at y 3 and span x -5 to 5.
                g.leftDown = Go("spawnLeftDown", gen, -5, 3).transform;
                g.rightUp = Go("spawnRightUp", gen, 5, 3).transform;
                g.enemies = enemies;
                g.bosses = bosses;
                g.rate1 = new[] { 2f, 2, 2 };
                g.rate2 = new[] { 2f, 2, 2 };
                g.rate3 = new[] { 2f, 2, 2 };
                g.counts1 = new[] { 0, 1, 2 };
                g.counts2 = new int[3];
                g.counts3 = new int[3];
                g.enemyParent = enemyParent.transform;
                g.boss2ShadowPoints = shadowPoints;
                g.boss2Shadow = shadow;
            });

            var girl = Go("GIRL", null, -7, -4);
            girl.Add<SpriteRenderer>(s => s.sprite = Sprite("girl"));
            girl.Add<Animator>();
            girl.Add<GIRL>(g => g.failedPopup = failed);

            var up = Go("UpdateCanvas", tag: "Canvas_Update", active: false);
            var ui = up.Add<Update_UI_Ctrl>(u =>
            {
                u.levelText = new Text[3];
                u.costText = new List<MatrixText>();
                u.updateText = new List<MatrixText>();
                u.updateBtn = new List<MatrixBtn>();
                u.levelValues = new List<MatrixInt>();
                u.updateSound = up.Add<StudioEventEmitter>();
            });
            // Upgrade grid: row r and column c (each 1..3) give the key xy = r*10 + c, passed to
            // UpdateBtnClicked. For example, row 2 column 3 is 23.
            for (int r = 1; r <= 3; r++)
            {
                var row = Go("row" + r, up);
                ui.levelText[r - 1] = Text("lv" + r, row);
                ui.costInt.Add(new MatrixInt { intArray = new[] { 1, 1, 2 } });
                ui.levelValues.Add(new MatrixInt { intArray = new[] { r == 2 ? 0 : 1, 0, 0 } });
                ui.costText.Add(new MatrixText { textArray = new Text[3] });
                ui.updateText.Add(new MatrixText { textArray = new Text[3] });
                ui.updateBtn.Add(new MatrixBtn { btnArray = new Button[3] });
                for (int c = 1; c <= 3; c++)
                {
                    int xy = r * 10 + c;
                    var b = Button("up" + xy, row, () => ui.UpdateBtnClicked(xy));
                    ui.updateBtn[r - 1].btnArray[c - 1] = b;
                    // This relies on Button creating a child named Text for its label. Find
                    // returns null otherwise, and GetComponent on it would throw.
                    ui.updateText[r - 1].textArray[c - 1] = b.transform.Find("Text").GetComponent<Text>();
                    ui.costText[r - 1].textArray[c - 1] = Text("cost" + xy, row);
                }
            }
            Button("btn_CloseUpgrade", up, () => up.SetActive(false), "返回");

            // Assigned below; the conversation-end listener reads it only when a conversation
            // ends.
            LevelController levels = null;
            var dialogue = Go("DialogueManager", tag: "DialogueSystem");
            dialogue.Add<DialogueSystemController>(d =>
            {
                var titles = new[] { "shoot_11", "shoot_21", "shoot_31", "study_sadEnd", "study_happyEnd" };
                // Conversation ids 1 to 5 follow the titles' order, and the first three match the
                // dialogueString of stages 11, 21 and 31.
                for (int i = 0; i < titles.Length; i++) d.initialDatabase.conversations.Add(new Conversation(i + 1, titles[i]));
            });
            dialogue.Add<DialogueSystemEvents>().conversationEvents.onConversationEnd.AddListener(t => levels.EndDialogue());

            var level = Go("LevelController", tag: "LevelConfig");
            level.Add<SendSignal>();
            levels = level.Add<LevelController>(l =>
            {
                l.currentTimer = 1.5f;
                l.levelConfigList = new List<LevelScriptObject>();
                // Stage index is chapter*10 + stage, so 23 is chapter 2, stage 3, and enemy kinds
                // index the six-entry enemies array. Only the third stage of each chapter sets a
                // boss (1, 2, 3) with enemyNum 1. Only the first stage of each has a dialogue, and
                // stage 33 pays no money.
                foreach (var (index, num, kinds, boss, gold, talk) in new[]
                {
                    (11, 2, new[] { 0, 1 }, 0, 3, "shoot_11"), (12, 2, new[] { 2 }, 0, 3, ""), (13, 1, new[] { 0, 1, 2 }, 1, 5, ""),
                    (21, 2, new[] { 3, 4 }, 0, 4, "shoot_21"), (22, 2, new[] { 3, 4, 5 }, 0, 4, ""), (23, 1, new[] { 3, 4 }, 2, 6, ""),
                    (31, 2, new[] { 0, 3, 5 }, 0, 5, "shoot_31"), (32, 2, new[] { 2, 4, 5 }, 0, 5, ""), (33, 1, new[] { 3, 4, 5 }, 3, 0, ""),
                })
                    l.levelConfigList.Add(Asset<LevelScriptObject>("level" + index, c =>
                    {
                        c.index = index;
                        c.buildEnemyGap = 1.5f;
                        c.enemyNum = num;
                        c.enemyIndexList = new List<int>(kinds);
                        c.bossIndex = boss;
                        c.getMoney = gold;
                        c.dialogueString = talk;
                    }));
            });
            Go("WinPanelController", canvas).Add<WinPanelController>(w =>
            {
                w.upgradeBtn = upgradeBtn;
                w.nextLevelBtn = nextBtn;
                w.upgradeGo = up;
                w.winPanelGo = win;
            });
        }

        /// <summary>A player bullet prefab.</summary>
        static GameObject Bullet(string name)
        {
            var go = Go(name, tag: "Shoot_Bullet");
            go.Box(0.3f, 0.3f);
            go.Add<SpriteRenderer>();
            go.Add<BulletManager>();
            return Prefab(go);
        }

        static GameObject Explosion(int level)
        {
            var go = Go("explosion" + level, tag: "Shoot_Explosion");
            go.Box(1.5f, 1.5f);
            go.Add<ExplosionManager>();
            return Prefab(Clip(go, ""));
        }

        /// <summary>Gives an object a Destroyer and an Animator whose clip, started by the trigger (""
        /// for the clip it starts with), ends with the event DestroyMyself after 0.5 s.</summary>
        static GameObject Clip(GameObject go, string trigger)
        {
            go.Add<Destroyer>();
            var controller = new RuntimeAnimatorController { name = go.name, events = { (trigger, "DestroyMyself", 0.5f) } };
            go.Add<Animator>(a => a.runtimeAnimatorController = controller);
            return go;
        }

        /// <summary>An enemy prefab (also a boss, a shadow or an enemy bullet): its HP bar, animator,
        /// hit sounds and collider.</summary>
        static GameObject Enemy(string name, float hp, float speed, float attack = 5, System.Action<EnemyManager> set = null)
        {
            var go = Go(name, tag: "Shoot_Enemy");
            go.Box();
            // The death clip starts on the dead trigger and ends by destroying the enemy 0.5 s in.
            Clip(go, "dead");
            go.Add<EnemyManager>(e =>
            {
                e.hp = hp;
                e.moveSpeed = speed;
                e.attack = attack;
                // The HP bar starts hidden, 0.7 above the enemy. Friends are an empty array rather
                // than null.
                e.hpSlider = Go("hpBar", go, 0, 0.7f, active: false);
                e.hpSliderFriends = new GameObject[0];
                e.enemyHit = go.Add<StudioEventEmitter>();
                e.playerHit = go.Add<StudioEventEmitter>();
                // set runs last so that per-enemy options override these defaults.
                set?.Invoke(e);
            });
            return Prefab(go);
        }
    }
}
