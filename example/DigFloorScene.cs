/*
 * Builds the day/night board scene. It creates a camera, an event manager, three wood item
 * prefabs, the home piece with its durability slider and text, the operate panel, the time banner,
 * the night check panel, the DigFloorController with its starting values and piece prefabs, and
 * the house controller. Every board piece comes from Piece, which gives it a sprite, a default
 * collider and its DigClicker subtype. Tree, dog, zombie, crying zombie and road pieces become
 * prefabs handed to the controller. Home stays in the scene and is linked as both HomeGo and
 * myHome.
 */
using System.Collections.Generic;
using Dig;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    static partial class Scenes
    {
        /// <summary>Scene 5: the 9x9 day/night board. DigFloorController builds trees by day and the
        /// dog, zombies and roads by night from the pieces below; myHome sits at the centre.</summary>
        static void DigFloor()
        {
            Camera();
            Go("EventManager").Add<EventManager>();
            var canvas = Go("Canvas");

            var woods = new List<Item>();
            // Each wood name serves as both itemName and shortName, and each wood object becomes a
            // prefab.
            foreach (var wood in new[] { "光溜溜圆滚木", "秃秃秃圆滚木", "长头发圆滚木" })
                woods.Add(Prefab(Go(wood)).Add<Item>(i => { i.itemName = wood; i.shortName = wood; }));

            var home = Piece<Home>("myHome", "home", h => { h.isWalk = true; h.isHome = true; });
            // The slider has a maximum of 10 and starts at 10 with the text 10/10, matching the
            // controller's currentDurable and maxDurable.
            home.durableSlider = Slider("durableSlider", home.gameObject, 10);
            home.durableSlider.value = 10;
            home.durableText = Text("durableText", home.gameObject, "10/10");

            var operatePanel = Go("operatePanel", canvas);
            // The label of a LabelButton is the Text on the button's own object. The button and
            // the three description texts all start inactive.
            var operateBtn = LabelButton("btn_Operate", operatePanel);
            operateBtn.gameObject.SetActive(false);
            var descs = new List<Text>();
            for (int i = 1; i <= 3; i++) descs.Add(Text("desc" + i, operatePanel));
            descs.ForEach(t => t.gameObject.SetActive(false));

            var banner = Image("TimeFly", canvas);
            var bannerText = Text("bannerText", banner.gameObject);
            var timeFly = banner.gameObject.Add<TimeFly>(t => t.descText = bannerText);

            var check = Go("CheckPanel", canvas);
            var checkPanel = check.Add<CheckPanel>(c =>
            {
                c.damageText = Text("damageText", check);
                c.okBtn = Button("btn_Ok", check, label: "确定");
                c.cancelBtn = Button("btn_Cancel", check, label: "取消");
            });
            // The panel is created active, filled in by its setter, and then hidden.
            check.SetActive(false);

            var ctrl = Go("DigFloorController", tag: "DigCtrl").Add<DigFloorController>(c =>
            {
                c.timeState = TimeState.Day;
                // The starting values match their texts: dig 6, bullets 5 and sang 10 / 10.
                c.digValue = 6;
                c.bulletValue = 5;
                c.currentDurable = c.maxDurable = 10;
                c.sang = c.maxSang = 10;
                c.digText = Text("digText", canvas, "6");
                c.bulletText = Text("bulletText", canvas, "5");
                c.sangText = Text("sangText", canvas, "10 / 10");
                c.turnTimeBtn = Button("btn_Turn", canvas, label: "回合");
                c.operatePanelGo = operatePanel;
                c.operateBtn = operateBtn;
                c.descTextList = descs;
                c.dayGo = Go("day");
                c.dayGo.Add<SpriteRenderer>(r => r.sprite = Sprite("day"));
                // The night object starts inactive while the day object is active, matching
                // TimeState.Day.
                c.nightGo = Go("night", active: false);
                c.nightGo.Add<SpriteRenderer>(r => r.sprite = Sprite("night"));
                c.timerFly = timeFly;
                c.nightCheckPanel = checkPanel;
                // Each tree prefab holds the list of three wood items.
                c.treeGo = Prefab(Piece<Tree>("tree", "tree", t => t.DigerGetList = woods).gameObject);
                c.DogGo = Prefab(Piece<Dog>("dog", "dog").gameObject);
                // Both zombie prefabs set isZombie, while only road and home set isWalk.
                c.ZombieGo = Prefab(Piece<Zombie>("zombie", "zombie", z => z.isZombie = true).gameObject);
                c.kujijiZombie = Prefab(Piece<AttackZombie>("cryingZombie", "crying_zombie", z => z.isZombie = true).gameObject);
                c.RoadGo = Prefab(Piece<Road>("road", "road", r => r.isWalk = true).gameObject);
                c.HomeGo = home.gameObject;
                c.myHome = home;
            });

            // The home layer, its nested package panel and the home buttons all start inactive.
            var homeLayer = Go("homeLayer", canvas, active: false);
            var packagePanel = Go("packagePanel", homeLayer, active: false);
            var homeButtons = Go("homeButtons", canvas, active: false);
            Go("House").Add<HouseContrl>(h =>
            {
                h.packageBtn = Button("btn_Package", homeButtons, label: "背包");
                h.leaveBtn = Button("btn_Leave", homeButtons, label: "离开");
                h.packagePanelGo = packagePanel;
                h.homeLayerGo = homeLayer;
                h.homeOperateBtnGo = homeButtons;
                h.fatherCtrl = ctrl;
                // testItem is the first wood prefab's Item.
                h.testItem = woods[0];
            });
        }

        /// <summary>A board piece: its clicker, a sprite and a cell-sized collider for OnMouseUp.</summary>
        static T Piece<T>(string name, string sprite, System.Action<T> set = null) where T : DigClicker
        {
            // Piece creates the object itself, so each piece starts at the origin with no parent.
            var go = Go(name);
            go.Add<SpriteRenderer>(r => r.sprite = Sprite(sprite));
            // Box with no arguments gives a 1 by 1 collider.
            go.Box();
            // T is inferred from set. A null set just adds the component with its defaults.
            return go.Add(set);
        }
    }
}
