using System;
using System.Collections.Generic;
using System.Linq;
using Dig;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    static partial class Scenes
    {
        /// <summary>
        /// Items are numbered from 1 in this order. The "need" entries in mapSpots use these
        /// numbers.
        /// </summary>
        static readonly string[] mapItemNames =
        {
            "木头", "树枝", "果子", "石头", "燧石", "黏土", "铁矿", "铜矿", "金矿",
            "小鱼", "大鱼", "贝壳", "草", "种子", "花", "小肉", "大肉", "皮毛",
        };

        /// <summary>Name, place, position, resources (kind:amount), unlock items (index:count), unlock
        /// coins and the spots after it; the first is home, the last the end.</summary>
        static readonly (string name, string loc, float x, float y, string res, string need, int coin, string next)[] mapSpots =
        {
            ("spot_home", "小屋", -6, -2, "Tree:NORMAL Grass:MORE Water:LITTLE", "", 0, "1 2"),
            ("spot_forest", "森林", -4, 1, "Tree:MANY Meat:LITTLE", "1:3", 50, "3"),
            ("spot_river", "河边", -3, -3, "Water:MANY Grass:NORMAL", "13:3", 50, "4"),
            ("spot_mountain", "山脚", -1, 2, "Rock:MORE Ore:LITTLE Tree:LITTLE", "1:5 2:2", 80, "5"),
            ("spot_grassland", "草原", 0, -2, "Grass:MANY Meat:NORMAL", "10:2 13:3", 80, "5"),
            ("spot_mine", "矿山", 3, 0, "Ore:MORE Rock:NORMAL", "4:5 16:2", 120, "6"),
            ("spot_end", "终点", 6, 1, "", "7:3 8:3 9:1", 200, ""),
        };

        /// <summary>Scene 6: the travel map with its spots, the dug ground (tiles of 9 x 9 cells from
        /// -5, -4), the package, the cook panel, the skill buttons and the GM filler.</summary>
        static void DigMap()
        {
            Camera();
            Go("EventManager").Add<Dig.EventManager>();
            // index = i + 1, so the first name is item 1.
            var items = mapItemNames.Select((n, i) => Asset<PackageItem>(n, p => { p.index = i + 1; p.itemName = n; })).ToArray();

            var canvas = Go("Canvas");
            var ui = Go("DigCtrl", canvas, tag: "DigCtrl").Add<Dig.UIController>(u => u.infoText = Text("info", canvas));
            var bag = Go("package", canvas);
            ui.package = bag.Add<PackageCtrl>(p =>
            {
                p.packageItemList = items.ToList();
                // Labels are item1 to item18, one per item, in the same order.
                p.itemTextList = items.Select(i => Text("item" + i.index, bag)).ToList();
            });
            Go("GM").Add<GM_Controller>(g => g.myPackage = ui.package);
            var skills = Go("skills", canvas);
            foreach (var id in new[] { 11, 12, 13, 21, 22, 23, 24, 25 })
                Button("btn_Skill" + id, skills, () => ui.ActiveSkill(id), "技能" + id);

            var floor = Go("ground", tag: "TileFloor").Add<Tilemap>();
            var game = Go("DigGame");
            var digInfo = Go("digInfo", canvas);
            var drops = Enumerable.Range(1, 3).Select(i => Text("drop" + i, digInfo)).ToList();
            var digDesc = Text("digDesc", digInfo);
            var digBtn = LabelButton("btn_Dig", digInfo, "挖掘");
            game.Add<BuildRandomMap>(b =>
            {
                // Each tile takes the three items starting at first. Tree gets items 1-3, rock 4-6
                // and so on up to meat 16-18. The empty tile gets none.
                b.treeTile = MapTile<BaseDigTile>("tree", "树木", 8, items, 0);
                b.rockTile = MapTile<BaseDigTile>("rock", "岩石", 12, items, 3);
                b.oreTile = MapTile<OreTile>("ore", "矿脉", 50, items, 6);
                b.waterTile = MapTile<BaseDigTile>("water", "水池", 10, items, 9);
                b.grassTile = MapTile<GrassTile>("grass", "草地", 4, items, 12);
                b.meatTile = MapTile<BaseDigTile>("meat", "小动物", 20, items, 15);
                b.emptyTile = MapTile<BaseDigTile>("empty", "空地", 0, items, -1);
                b.floorOneTile = floor;
            });
            game.Add<DigGameController>(d =>
            {
                d.maxFood = 20;
                d.moneyNum = 100;
                d.foodText = Text("food", canvas);
                d.moneyText = Text("money", canvas, "100");
                d.descList = drops;
                d.infoGo = digInfo;
                d.digBtn = digBtn;
                d.descText = digDesc;
            });

            BuildMapPanel(canvas, items);

            var cook = Go("cook", canvas, active: false);
            var close = Button("btn_CookClose", cook, label: "关闭");
            var menus = new[] { "烤小鱼", "烤大鱼", "烤小肉", "烤大肉", "海陆小餐", "海陆大餐" }
                .Select((n, i) => Button("menu" + (i + 1), cook, label: n).gameObject).ToList();
            var panel = Go("cookPanel", cook);
            Text("operateText", panel);
            Button("btn_DoCook", panel, label: "烹饪");
            cook.Add<CookController>(c =>
            {
                c.closeBtn = close;
                c.operatePanelGo = panel;
                c.operateGameObjectList = menus;
                // One amount per menu, in menu order. The list must stay six long.
                c.getFoodNum = new List<int> { 30, 60, 30, 60, 80, 120 };
            });
            Button("btn_Cook", canvas, () => cook.SetActive(true), "烹饪");
        }

        static void BuildMapPanel(GameObject canvas, PackageItem[] items)
        {
            var map = Go("map", canvas);
            var spots = mapSpots.Select(s =>
            {
                var go = Button(s.name, map, label: s.loc).gameObject;
                go.transform.localPosition = new Vector3(s.x, s.y, 0);
                go.GetComponent<Image>().sprite = Sprite("spot");
                return go.Add<MapSpot>(m =>
                {
                    m.mapData = Asset<MapSpotItem>(s.loc, d =>
                    {
                        d.locName = s.loc;
                        // Tuple equality finds the spot's own position. This holds because every
                        // name is different.
                        d.mapIndex = Array.IndexOf(mapSpots, s);
                        // An empty res gives an empty dictionary.
                        d.locNumDic = MapPairs(s.res).ToDictionary(p => Enum.Parse<LOC_DESC>(p[0]), p => Enum.Parse<NUMBER_OF_ITEM>(p[1]));
                    });
                    // Need numbers are 1-based, so "1:5 2:2" means 5 of items[0] and 2 of
                    // items[1]. Both lists come from the same parse order and stay aligned.
                    m.packageList = MapPairs(s.need).Select(p => items[int.Parse(p[0]) - 1]).ToList();
                    m.numList = MapPairs(s.need).Select(p => int.Parse(p[1])).ToList();
                    m.unlockCostMoeny = s.coin;
                });
            }).ToList();
            // Links are set only after every spot exists, because next points at later spots.
            for (int i = 0; i < spots.Count; i++)
                spots[i].nextSpotList = MapPairs(mapSpots[i].next).Select(p => spots[int.Parse(p[0])]).ToList();
            // The first entry is home and the last is the end.
            spots[0].isHome = true;
            spots[spots.Count - 1].isEnd = true;

            var info = Go("spotInfo", map);
            var unlock = Go("unlockPanel", info);
            var enter = Go("enterPanel", info);
            var final = Text("finalText", map, "旅途的终点").gameObject;
            final.SetActive(false);
            var girl = Image("girl", map, "girl");
            // The girl starts fully transparent.
            girl.color = new Color(1, 1, 1, 0);
            map.Add<MapController>(m =>
            {
                m.mapSpotList = spots;
                m.showInfoGo = info;
                m.locNameText = Text("locName", info);
                m.spotDescList = MapRows("desc", info, 6);
                m.closeBtn = Button("btn_Close", info, label: "关闭");
                m.unLockImageGo = unlock;
                m.checkGoList = MapRows("need", unlock, 3);
                m.havaPackgeGoList = MapRows("have", unlock, 3);
                m.unLockBtn = Button("btn_Unlock", unlock, label: "解锁");
                m.descCoinGo = Text("coinCost", unlock).gameObject;
                m.currentCoinText = Text("coins", unlock);
                m.unLockWithMoenyBtn = Button("btn_UnlockCoin", unlock, label: "金币解锁");
                m.enterImageGo = enter;
                m.enterBtn = Button("btn_Enter", enter, label: "前往");
                m.hasGotPosImg = Sprite("visited");
                m.playerPosGo = Image("marker", map, "marker").gameObject;
                // The marker starts on the home spot.
                m.playerPosGo.transform.localPosition = spots[0].transform.localPosition;
                m.girlImage = girl;
                m.finalTextGo = final;
            });
            Button("btn_Map", canvas, () => map.SetActive(true), "地图");
        }

        /// <summary>A tile prefab with a 3D box, its three drops (60/30/10 %) from item first on, as a
        /// RuleTile; first -1 is the empty ground.</summary>
        static RuleTile MapTile<T>(string name, string tileName, int food, PackageItem[] items, int first) where T : BaseDigTile
        {
            var go = Go(name);
            go.Add<BoxCollider>();
            go.Add<T>(t =>
            {
                t.tileName = tileName;
                t.consumeFood = food;
                t.isEmpty = first < 0;
                // Skip and Take pick the three drops in the same order as 60, 30 and 10.
                t.itemList = first < 0 ? new List<PackageItem>() : items.Skip(first).Take(3).ToList();
                t.probabilityList = first < 0 ? new List<int>() : new List<int> { 60, 30, 10 };
            });
            // The tile places copies of the prefab.
            return Asset<RuleTile>(name, r => r.gameObject = Prefab(go));
        }

        /// <summary>A button that is its own label (the Text on the button object).</summary>
        static List<GameObject> MapRows(string name, GameObject parent, int count)
        {
            // Gives Text rows named name1 to nameN, for example need1 to need3.
            return Enumerable.Range(1, count).Select(i => Text(name + i, parent).gameObject).ToList();
        }

        static IEnumerable<string[]> MapPairs(string s)
        {
            // An empty string gives no pairs. "1:5 2:2" gives ["1","5"] and ["2","2"].
            return s.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split(':'));
        }

        /// <summary>Scene 7: the end of the dig chapter, with the way home.</summary>
        static void DigFloorEnd()
        {
            var signal = Go("SendSignal").Add<SendSignal>();
            Button("btn_NextWeek", Go("Canvas"), signal.DigSeeYouNextWeek, "下周见");
        }
    }
}
