/*
 * Builds two scenes in code through the Build helpers, wiring components to each other as an
 * inspector would. Bicycle makes a Fungus flowchart with four variables and five blocks, a HUD
 * whose Bicycle_DataUI starts with 3 coins, the rider, five junctions one unit apart, three coins,
 * the estate card, the school, the bike shop and its panel, the scenery, the dialogue functions
 * and the music. The rider is created early so that the junction and coin setters can point at it,
 * and its own reference fields are filled only after the objects they name exist. Back makes a
 * single player with an animator, a sprite and its controller.
 */
using Fungus;
using FMODUnity;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    static partial class Scenes
    {
        /// <summary>Scene 1: the rider on a small road grid (junctions 1 apart: start, front gate,
        /// estate yard, back gate, east end), coins, the estate card, the school, the HUD, the
        /// direction buttons, the bike shop, the scenery, the dialogue functions and the music.</summary>
        static void Bicycle()
        {
            var canvas = Go("Canvas");
            var flowchart = Go("Flowchart").Add<Flowchart>(f =>
            {
                f.variables.Add(new IntegerVariable("currentCoins"));
                f.variables.Add(new IntegerVariable("targetCoins"));
                f.variables.Add(new IntegerVariable("stepsLeft"));
                f.variables.Add(new BooleanVariable("HasCard"));
            });
            // Each name yields one Block whose blockName and message are both set to that same
            // string.
            foreach (var m in new[] { "dialogue_Guard", "dialogue_OutGate", "school_Attached", "TimesUp", "bought" })
                flowchart.gameObject.Add<Block>(b => { b.blockName = m; b.message = m; });

            var hud = Go("HUD", canvas);
            var ui = hud.Add<Bicycle_DataUI>(d =>
            {
                d.currentCoinsText = Text("txt_Coins", hud);
                d.stepsLeftText = Text("txt_Steps", hud);
                d.slider = Slider("StepsSlider", hud);
                d.shakeCtlFsm = hud.Add<PlayMakerFSM>(f => f.FsmName = "ShakeFSM");
                // The chained assignment sets coinsLeft to 3 and then totalCoins to the same
                // value, matching the three coins placed below.
                d.totalCoins = d.coinsLeft = 3;
            });
            var light = Image("ColliderLight", hud);

            var rider = Go("Rider").Add<Bicycle_PlayerCtrl>();
            rider.gameObject.Add<SpriteRenderer>(s => s.sprite = Sprite("rider"));
            rider.gameObject.Box(0.2f, 0.2f);
            // Turns a lower-case direction into a button: "up" becomes btn_Up by upper-casing the
            // first letter, and the click handler passes the lower-case word to
            // rider.MoveBtnClicked. The direction must be non-empty because its first character is
            // read.
            Button Dir(string d)
            {
                var b = Button("btn_" + char.ToUpper(d[0]) + d.Substring(1), canvas, () => rider.MoveBtnClicked(d));
                b.gameObject.Add<Bicycle_PolyBtns>();
                return b;
            }

            // Places a junction tagged Bicycle_Branch with a 0.2 square collider and records which
            // of the four ways leave it. Every junction points back at the same rider.
            GameObject Junction(string name, float x, float y, bool up, bool down, bool left, bool right)
            {
                var j = Go(name, x: x, y: y, tag: "Bicycle_Branch");
                j.Box(0.2f, 0.2f);
                j.Add<Bicycle_Branches>(b => { b.up = up; b.down = down; b.left = left; b.right = right; b.playerCtrl = rider; });
                return j;
            }
            // J_Start at (0,0) opens left to J_FrontGate at (-1,0) and right to J_East at (1,0).
            // The front gate opens up to J_Yard at (-1,1), which opens right to J_BackGate at
            // (0,1). The back gate opens up, down and left.
            Junction("J_Start", 0, 0, false, false, true, true);
            var gate = Junction("J_FrontGate", -1, 0, true, false, false, true);
            // instantRoad and outGate are set after Junction returns because its setter covers
            // only the four directions and the rider.
            gate.GetComponent<Bicycle_Branches>().instantRoad = true;
            // InnerGate sits at (-1, 0.5), midway between the front gate and the yard. It has a
            // sprite but no collider and is handed to the rider below.
            var inner = Go("InnerGate", x: -1, y: 0.5f);
            inner.Add<SpriteRenderer>(s => s.sprite = Sprite("innerGate"));
            Junction("J_Yard", -1, 1, false, true, false, true);
            var outGate = Junction("J_BackGate", 0, 1, true, true, true, false);
            outGate.GetComponent<Bicycle_Branches>().outGate = true;
            Junction("J_East", 1, 0, false, false, true, false);
            // The school is one unit above the back gate, the only junction with up open. The
            // school and the estate card carry only a tag and a collider, and nothing here holds a
            // reference to them.
            Go("School", x: 0, y: 2, tag: "Bicycle_School").Box(0.2f, 0.2f);
            Go("EstateCard", x: 0.5f, y: 0, tag: "Bicycle_XiaoQuCard").Box(0.2f, 0.2f);
            // Coins sit at midpoints: (-0.5,0) between start and the front gate, (-0.5,1) between
            // the yard and the back gate, and (0,1.5) between the back gate and the school.
            var coins = new[] { new Vector2(-0.5f, 0), new Vector2(-0.5f, 1), new Vector2(0, 1.5f) };
            for (int i = 0; i < coins.Length; i++)
            {
                var coin = Go("Coin" + (i + 1), x: coins[i].x, y: coins[i].y);
                coin.Box(0.2f, 0.2f);
                coin.Add<SpriteRenderer>(s => s.sprite = Sprite("coin"));
                coin.Add<Animator>();
                coin.Add<Bicycle_Coin>(c => { c.dataManager = ui; c.playerCtrl = rider; });
            }

            // Each Dir call creates its button and assigns it to the rider, so the four fields
            // never hold buttons made elsewhere.
            rider.btn_Up = Dir("up");
            rider.btn_Down = Dir("down");
            rider.btn_Left = Dir("left");
            rider.btn_Right = Dir("right");
            rider.flowchart = flowchart;
            rider.testCollider = light;
            rider.uiCanvas = ui;
            rider.theGate = gate;
            rider.outGate = outGate;
            rider.innerGate = inner;

            // The shop sits at x=5. Its four parts get local x values of -1.5, -0.5, 0.5 and 1.5,
            // computed as i - 1.5 for i from 0 to 3.
            var shop = Go("BikeShop", x: 5);
            var parts = new GameObject[4];
            string[] names = { "Head", "Body", "WheelL", "WheelR" };
            for (int i = 0; i < 4; i++) parts[i] = Go(names[i], shop, i - 1.5f).Add<SpriteRenderer>().gameObject;
            var makeUp = shop.Add<Bicycle_MakeUp>(m =>
            {
                m.head = Sprites("head1", "head2", "head3");
                m.body = Sprites("body1", "body2");
                m.wheels = Sprites("wheel1", "wheel2");
                m.targetHead = parts[0];
                m.targetBody = parts[1];
                m.targetWheelsL = parts[2];
                m.targetWheelsR = parts[3];
            });
            var panel = Go("ShopPanel", canvas);
            // The foreach variable is fresh on each iteration, so every button's lambda keeps its
            // own part name when it is clicked later.
            foreach (var part in new[] { "head", "body", "wheel" })
                Button("btn_" + char.ToUpper(part[0]) + part.Substring(1), panel, () => makeUp.BicycleOptionsBtnClicked(part));
            Button("btn_Save", panel, makeUp.SaveTheBicycle, "保存");
            Button("btn_Back", panel, makeUp.BackToDialogue, "返回");

            Go("Background").Add<Bicycle_ChaseBG>();
            var boy = Go("Boy", x: 0, y: -3);
            // boyAnim is both placed on the Animator and kept in the script's boyAnim field, while
            // manAnim is held only by the script.
            var boyAnim = new RuntimeAnimatorController { name = "boyAnim" };
            boy.Add<Bicycle_BoyStaticMove>(b =>
            {
                b.animator = boy.Add<Animator>(a => a.runtimeAnimatorController = boyAnim);
                b.boyAnim = boyAnim;
                b.manAnim = new RuntimeAnimatorController { name = "manAnim" };
                b.mask = Go("Mask", boy);
                b.selectedSpeed = 0.7f;
            });

            var dia = Go("DiaFunctions");
            // The FSM is added inside the setter, so the script and its PlayMakerFSM live on the
            // same DiaFunctions object.
            dia.Add<Bicycle_DiaFuntions>(d => d.fsm = dia.Add<PlayMakerFSM>(f => f.FsmName = "DiaFSM"));
            var music = Go("Music");
            music.Add<StudioEventEmitter>();
            music.Add<FmodCtrl>();
        }

        /// <summary>Scene 2: the side-scrolling player.</summary>
        static void Back()
        {
            var player = Go("Player");
            player.Add<Animator>();
            player.Add<SpriteRenderer>(s => s.sprite = Sprite("player"));
            player.Add<global::Back.PlayerController>();
        }
    }
}
