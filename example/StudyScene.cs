/*
 * Builds the study scene: an event hub, stat texts, an info popup, a card face made from child
 * objects, two buttons, and one controller object holding the player data and the deck. Each
 * component is added after the objects its lambda wires in, and cards are picked by asset name
 * from a single Resources load.
 */
using System.Collections.Generic;
using System.Linq;
using STUDY;
using UnityEngine;
using static Example.Build;

namespace Example
{
    static partial class Scenes
    {
        /// <summary>Scene 10: the study deck: the stats, the card face, the rest and study buttons
        /// and the info popup; the deck starts with the opening card.</summary>
        static void Study()
        {
            Build.Camera();
            // STUDY.EventManager keeps only its first instance across scene loads, so on a later
            // visit this new component removes itself and the earlier hub stays.
            Go("EventManager").Add<STUDY.EventManager>();
            var canvas = Go("Canvas");
            var time = Text("time", canvas);
            var strength = Text("strength", canvas);
            var mood = Text("mood", canvas);
            var chinese = Text("chinese", canvas, "0");
            var math = Text("math", canvas, "0");
            var info = Go("infoPopup", canvas);
            Text("infoText", info);
            Go("PlayerUI").Add<PlayerUIController>(p => p.infoPopup = info);

            var card = Go("card", canvas);
            var name = Text("cardName", card);
            var bottom = Go("bottom", card);
            var unlock = Text("unlock", bottom);
            var duration = Text("duration", bottom);
            var image = Image("cardImage", card);
            // The swipe component is given the GameObject it sits on.
            image.gameObject.Add<SwipeImage>(s => s.imageGo = image.gameObject);
            var novel = Go("novel", card);
            Text("dialogue", novel);
            var face = card.Add<CoreImageUI>(c =>
            {
                c.cardNameText = name;
                c.bottomGo = bottom;
                c.unlockText = unlock;
                c.durationText = duration;
                c.cardImage = image;
                c.novelCardGo = novel;
            });
            var left = Button("btn_Left", canvas);
            var right = Button("btn_Right", canvas);

            // Loads every CardObject under the Resources path "Study/cards" once; Cards below
            // searches this array.
            var cards = Resources.LoadAll<CardObject>("Study/cards");
            // Returns the assets in the order named; First throws if a name has no asset. For
            // example, Cards("Chinese", "Math") gives a two-item list with Chinese first.
            List<CardObject> Cards(params string[] names) => names.Select(n => cards.First(c => c.name == n)).ToList();
            var controller = Go("StudyController", tag: "Study_Controller");
            controller.Add<PlayerDataController>(d =>
            {
                d.timeText = time;
                d.strengthText = strength;
                d.moodText = mood;
                d.chineseText = chinese;
                d.mathText = math;
                d.maxStrength = 10;
                d.maxMood = 10;
            });
            controller.Add<CardController>(c =>
            {
                c.myCoreCardImage = face;
                c.leftBtn = left;
                c.rightBtn = right;
                c.myCurrentCardList = Cards("Opening");
                // The stack and trash start as empty lists rather than null.
                c.myStackCardList = new List<CardObject>();
                c.myCardTrashList = new List<CardObject>();
                c.initGamePlayCardList = Cards("Chinese", "Math");
            });
        }
    }
}
