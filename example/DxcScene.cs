using System.Collections.Generic;
using DXC;
using FMODUnity;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    static partial class Scenes
    {
        /// <summary>Scene 4: the DXC tower. Two floors of tilemaps (walls, monsters, items, NPCs,
        /// stairs) under a shared wall ring, the player and its buttons, the HUD, the fight, talk and
        /// repair panels, the cut scenes with their conversations, and the voice lines.</summary>
        static void Dxc()
        {
            // Only the repair panel starts inactive; the fight and talk panels built below are
            // left active here.
            Go("EventManager").Add<DXC.EventManager>();
            var player = Go("Player", x: 0.5f, y: 0.5f, tag: "Player");
            player.Add<SpriteRenderer>(s => s.sprite = Sprite("player"));
            player.Add<DXCPlayerData>(d => d.currentHp = 10);
            var canvas = Go("Canvas");
            var audio = Go("Audio");
            // Only the voice and item-sound emitters carry tags; the other emitters made by
            // DxcEmitter in this scene have none.
            DxcEmitter("voice", audio, "emitter");
            DxcEmitter("getItemSound", audio, "getItemEmitter");
            var music = Go("Music", audio);
            music.Add<StudioEventEmitter>();
            music.Add<FmodCtrl>();
            Go("SoundCtrl").Add<SoundCtrl>();

            var head = Go("HeadPanel", canvas);
            head.Add<HeadPanel>(h =>
            {
                h.hpText = Text("hpText", head);
                h.goldText = Text("goldText", head, "0");
                h.attackText = Text("attackText", head);
            });
            var floorText = Text("floorText", canvas);

            var fight = Go("fightPanel", canvas);
            var fighter = Image("playerFighter", fight, "player").gameObject;
            // The two fighters face each other 200 units either side of the fight panel's centre,
            // and each holds its own HP slider.
            fighter.transform.localPosition = new Vector3(-200, 0);
            Slider("playerHpBar", fighter);
            var enemy = Image("enemyFighter", fight).gameObject;
            enemy.transform.localPosition = new Vector3(200, 0);
            Slider("enemyHpBar", enemy);
            var fail = Go("failPanel", fight);
            var success = Image("success", fight, "victory").gameObject;
            var cardsGo = Go("cards", fight, 0, -300);
            var cards = new List<GameObject>();
            // Four weapon cards spaced 200 apart sit at x = -300, -100, 100, 300 in the cards row
            // at y -300. Their list order is card0 to card3.
            for (int i = 0; i < 4; i++)
            {
                var card = Image("card" + i, cardsGo, "card").gameObject;
                card.transform.localPosition = new Vector3(-300 + 200 * i, 0);
                card.Add<Button>();
                foreach (var t in new[] { "swordNameText", "addAttackText", "enduranceText", "swordDesc" }) Text(t, card);
                cards.Add(card);
            }
            cardsGo.Add<CardController>(c =>
            {
                c.weaponGoList = cards;
                c.originPosList = new List<Vector3>();
                c.chooseThisWeaponList = new List<bool>();
                c.cardClickSound = DxcEmitter("cardClickSound", audio);
            });

            var ui = canvas.Add<DXC.UIController>();
            var f = fight.Add<FightController>();
            f.attackBtn = Button("btn_Attack", fight, label: "攻击");
            f.leaveBtn = Button("btn_Leave", fight, label: "离开");
            f.playerGo = fighter;
            f.playerHpText = Text("playerHpText", fight);
            f.playerAttackText = Text("playerAttackText", fight);
            f.playerWinGo = Image("playerWin", fight, "playerWin").gameObject;
            f.enemyGo = enemy;
            f.enemyHpText = Text("enemyHpText", fight);
            f.enemyAttackText = Text("enemyAttackText", fight);
            f.enemyName = Text("enemyName", fight);
            f.suceessGo = success;
            f.failGo = fail;
            f.failBtn = Button("btn_Restart", fail, label: "重新开始");
            f.successSound = DxcEmitter("successSound", audio);
            f.failSound = DxcEmitter("failSound", audio);
            f.attackSound = DxcEmitter("attackSound", audio);
            f.quitBtnSound = DxcEmitter("quitBtnSound", audio);
            f.attackBtnSound = DxcEmitter("attackBtnSound", audio);
            // The fight panel reports back to the UIController on the canvas, which is why that
            // controller is added before this field is set.
            f.father = ui;

            var talk = Go("talkPanel", canvas);
            talk.Add<TalkNPCUI>(t =>
            {
                t.descText = Text("talkText", talk);
                t.yesBtn = Button("btn_Yes", talk, label: "是");
                t.noButton = Button("btn_No", talk, label: "否");
            });
            var repair = Go("repairPanel", canvas, active: false);
            repair.Add<RepairUI>(r =>
            {
                r.noBtn = Button("btn_RepairNo", repair, label: "离开");
                r.repairBtnList = new List<GameObject>();
                for (int i = 0; i < 4; i++) r.repairBtnList.Add(Button("btn_Repair" + i, repair).gameObject);
            });
            var pop = Go("infoPop");
            pop.Add<InfopopUI>();
            Text("infoText", pop);
            Prefab(pop);
            ui.fightGo = fight;
            ui.playerGo = player;
            ui.failGo = fail;
            ui.talkGo = talk;
            ui.repairSwordGo = repair;
            ui.infoPopGo = pop;

            // Buttons are built in the order Up, Down, Left, Right, and the player controller
            // below takes them by index 0 to 3 in that order.
            var buttons = new Button[4];
            var names = new[] { "Up", "Down", "Left", "Right" };
            for (int i = 0; i < 4; i++) buttons[i] = Button("btn_" + names[i], canvas, label: names[i]);

            var grid = Go("Grid");
            var walls = Go("walls", grid).Add<Tilemap>();
            // Unlike every other tile DxcTile makes here, the wall tile carries no prefab.
            var wall = DxcTile("wall", null);
            // Shared wall ring: rows y = 3 and y = -3 for x from -5 to 5, plus columns x = -5 and
            // x = 5 for y from -2 to 2. Together they close an 11 by 7 box whose inside is x
            // -4..4, y -2..2.
            for (int i = -5; i <= 5; i++)
                for (int side = -1; side <= 1; side += 2)
                {
                    walls.SetTile(new Vector3Int(i, 3 * side, 0), wall);
                    if (i > -3 && i < 3) walls.SetTile(new Vector3Int(5 * side, i, 0), wall);
                }

            // Each map character picks a layer and a tile. The layers are 0 monsters, 1 items and
            // 2 walls, matching DxcFloor's tilemap order. Characters not listed, such as '.',
            // leave the cell empty.
            var kinds = new Dictionary<char, (int layer, TileBase tile)>
            {
                ['#'] = (2, wall),
                ['S'] = (0, DxcTile("slime", DxcMonster<EnemyBase>("slime", "史莱姆", 8, 2, 10))),
                ['K'] = (0, DxcTile("skeleton", DxcMonster<EnemyBase>("skeleton", "骷髅王", 30, 6, 20))),
                ['X'] = (0, DxcTile("boss", DxcMonster<EnemyBoss>("boss", "恶龙", 3, 1, 10, b => b.bossIndex = 1))),
                ['Y'] = (0, DxcTile("lastBoss", DxcMonster<EnemyBoss>("lastBoss", "魔王", 6, 2, 10, b => b.bossIndex = 8))),
                ['1'] = (1, DxcTile("sword1", DxcThing<ItemSword>("普通的剑", s => s.swordName = "普通的剑"))),
                ['F'] = (1, DxcTile("sword2", DxcThing<ItemSword>("炎之剑", s => s.swordName = "炎之剑"))),
                ['E'] = (1, DxcTile("sword3", DxcThing<ItemSword>("耐久剑", s => s.swordName = "耐久剑"))),
                ['G'] = (1, DxcTile("sword4", DxcThing<ItemSword>("神之剑", s => s.swordName = "神之剑"))),
                ['H'] = (1, DxcTile("hpBottle", DxcThing<HpBottle>("hpBottle", h => h.addHp = 5))),
                ['C'] = (1, DxcTile("chest", DxcThing<Chest>("chest", c => c.addGold = 3))),
                ['U'] = (1, DxcTile("upStair", DxcThing<Stairs>("upStair", s => s.upStaris = true))),
                ['d'] = (1, DxcTile("downStair", DxcThing<Stairs>("downStair"))),
                ['D'] = (1, DxcTile("doctor", DxcThing<Doctor>("doctor", n => { n.desc = "医生：2金币恢复5点生命，治疗吗？"; n.addHp = 5; n.costGold = 2; }))),
                ['T'] = (1, DxcTile("trainer", DxcThing<Trainner>("trainer", n => { n.desc = "教官：3金币生命上限+5，训练吗？"; n.addMaxHp = 5; n.costGold = 3; }))),
                ['B'] = (1, DxcTile("blackSmith", DxcThing<BlackSmith>("blackSmith", n => { n.desc = "铁匠：3金币修好所有的剑，修吗？"; n.costGold = 3; }))),
                ['R'] = (1, DxcTile("repairer", DxcThing<NPCBase>("repairer", n => n.desc = "repairSword"))),
            };
            // List order matters, since index 0 is floor 1. Rows are 9 characters so that x runs
            // -4..4, the inside of the wall ring. On both floors the cell at x 0, y 0 is '.', the
            // cell holding the player's start at (0.5, 0.5).
            var floors = new List<GameObject>
            {
                DxcFloor(grid, 1, kinds, "..K.DTBR.", "..S..1HC.", "..U.#GF.E"),
                DxcFloor(grid, 2, kinds, "......X..", ".....#d.Y"),
            };

            // The TileManager is built before the player controller because that controller takes
            // it as tileManager.
            var tm = Go("TileManager").Add<TileManager>(t =>
            {
                t.wallTileMap = walls;
                t.floorGameObjectList = floors;
                t.floorText = floorText;
            });
            player.Add<DXCPlayerController>(p =>
            {
                p.tileManager = tm;
                p.upBtn = buttons[0];
                p.downBtn = buttons[1];
                p.leftBtn = buttons[2];
                p.rightBtn = buttons[3];
            });

            var cut = Go("CutScene", tag: "DXC_CutScene");
            var age = Go("age", cut, active: false);
            Text("ageText", age);
            var scenes = new List<GameObject>();
            // Cut scenes 1 to 8 use sprites of the same name, so list index i holds cutScene i+1.
            for (int i = 1; i <= 8; i++) scenes.Add(Image("cutScene" + i, cut, "cutScene" + i).gameObject);
            cut.Add<CutSceneCtrl>(c =>
            {
                c.ageGo = age;
                c.cutSceneGoList = scenes;
            });
            Go("Dialogue Manager", tag: "DialogueSystem").Add<DialogueSystemController>(d =>
            {
                // Conversation i (1 to 8) is titled "age" + (10 + 2i): 1 gives age12 and 8 gives
                // age26, one per cut scene.
                for (int i = 1; i <= 8; i++) d.initialDatabase.conversations.Add(new Conversation(i, "age" + (10 + 2 * i), cut));
            });
        }

        static StudioEventEmitter DxcEmitter(string name, GameObject parent, string tag = null)
        {
            return Go(name, parent, tag: tag).Add<StudioEventEmitter>();
        }

        static TileBase DxcTile(string name, GameObject prefab)
        {
            return Asset<TileBase>(name, t => t.gameObject = prefab);
        }

        /// <summary>
        /// The sprite is looked up by the object's name, so name also serves as the sprite asset
        /// name.
        /// </summary>
        static GameObject DxcThing<T>(string name, System.Action<T> set = null) where T : Component
        {
            var go = Prefab(Go(name));
            go.Add<SpriteRenderer>(s => s.sprite = Sprite(name));
            go.Add(set);
            return go;
        }

        /// <summary>
        /// A monster prefab that starts at full health, with maxHp and currentHp both set to hp.
        /// set runs after the shared fields, so it can change them.
        /// </summary>
        static GameObject DxcMonster<T>(string name, string title, int hp, int attack, int gold, System.Action<T> set = null) where T : EnemyBase
        {
            return DxcThing<T>(name, e =>
            {
                e.monsterName = title;
                e.maxHp = e.currentHp = hp;
                e.attack = attack;
                e.addGold = gold;
                set?.Invoke(e);
            });
        }

        /// <summary>A floor N with its monster, item and wall tilemaps; rows run down to y -1, x from -4.</summary>
        static GameObject DxcFloor(GameObject grid, int n, Dictionary<char, (int layer, TileBase tile)> kinds, params string[] rows)
        {
            var floor = Go("floor" + n, grid);
            var maps = new Tilemap[3];
            var layers = new[] { "_monsterTile", "_itemTile", "_wallTile" };
            for (int i = 0; i < 3; i++) maps[i] = Go(n + layers[i], floor).Add<Tilemap>();
            // Rows run top to bottom, and y = rows.Length - 2 - r puts the last row at y -1
            // whatever the count. Three rows give y 1, 0, -1 and two give 0, -1. x is the column
            // minus 4.
            for (int r = 0; r < rows.Length; r++)
                for (int x = 0; x < rows[r].Length; x++)
                    if (kinds.TryGetValue(rows[r][x], out var k)) maps[k.layer].SetTile(new Vector3Int(x - 4, rows.Length - 2 - r, 0), k.tile);
            return floor;
        }
    }
}
