/*
 * Builds the card scene and the work scene. CkCards makes 24 card assets with images and levels, a
 * book of 24 slot buttons that open a detail panel, and a CardsBottle holding money, days and the
 * per-card count texts. It also makes two merchant panels that start hidden, the card machine with
 * its spots, and a Fungus flowchart whose block shows the machine's output image. The bottle and
 * the daily merchant point at each other, so both exist before either link is set. CkWork builds
 * the work flow panels for WorkController and adds five conversations, by id, to the dialogue
 * database.
 */
using System.Collections.Generic;
using EvviNor;
using Fungus;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    static partial class Scenes
    {
        /// <summary>Scene 9: the card collection (24 cards, 6 owned), money and days, the daily
        /// merchant, the rare merchant, the card details, the card machine and the next-day button.</summary>
        static void CkCards()
        {
            var canvas = Go("Canvas");
            var cards = new CK_Card[24];
            var levels = new string[24];
            var images = new Sprite[24];
            for (int i = 0; i < 24; i++)
            {
                // index holds this iteration's value for the setter and for the images lookup.
                var index = i;
                images[i] = Sprite("card" + i);
                // Only cards 0 to 5 start with a count of 1, which gives the six owned cards. All
                // the others start at 0.
                cards[i] = Asset<CK_Card>("card" + i, c => { c.index = index; c.image = images[index]; c.count = index < 6 ? 1 : 0; });
                // Indices 0–2 are S, 3–7 are A, 8–14 are B and 15–23 are C, which gives 3, 5, 7
                // and 9 cards.
                levels[i] = i < 3 ? "S" : i < 8 ? "A" : i < 15 ? "B" : "C";
            }

            // The panel starts inactive. Its close button only deactivates it again.
            var detail = Go("detailPanel", canvas, active: false);
            var detailImage = Image("detailImage", detail);
            Button("btn_CloseDetail", detail, () => detail.SetActive(false), "关闭");
            var details = Go("CardDetailCtrl").Add<CardDetailCtrl>(d => { d.images = images; d.targetImg = detailImage; d.panel = detail; });

            var book = Go("book", canvas, -3, 0);
            var counts = new Text[24];
            for (int i = 0; i < 24; i++)
            {
                // The click lambda runs later, so it must capture this copy. Capturing i would
                // make every slot pass 24.
                var index = i;
                var slot = Button("slot" + i, book, () => details.ChangeDetail(index));
                slot.image.sprite = images[i];
                // The only Text in a slot is the label child that Button creates. It is renamed
                // count0 to count23 and handed to the bottle, so each label's index matches its
                // card's index.
                counts[i] = slot.GetComponentInChildren<Text>();
                counts[i].name = "count" + i;
            }
            // moneyText is made inside the setter and parented to the canvas, not to the bottle.
            var bottle = Go("cardBottle", canvas, tag: "cardBottle").Add<CardsBottle>(b =>
            {
                b.cards = cards;
                b.cardLevels = levels;
                b.moneyLeft = 100;
                b.daysLeft = 5;
                b.moneyText = Text("money", canvas);
                b.countTexts = counts;
            });

            var merchant = Go("merchant", canvas, active: false);
            var shop = merchant.Add<CardBusiness>();
            // These two assignments link the bottle and the merchant to each other, which is only
            // possible now that both exist.
            shop.cardsBottle = bottle;
            bottle.cardBusiness = shop;
            shop.closeBtn = Button("btn_CloseMerchant", merchant, label: "关闭");
            shop.selectBoxes = new Image[3];
            shop.cardsForExchange = new Image[3];
            // Each select box holds its own sell button. SetSelectBox receives 0 to 2 while the
            // object names run from 1 to 3, and index keeps the deferred lambda from seeing the
            // final i.
            for (int i = 0; i < 3; i++)
            {
                var index = i;
                shop.selectBoxes[i] = Image("selectBox" + (i + 1), merchant, "selectBox");
                Button("sell" + (i + 1), shop.selectBoxes[i].gameObject, () => shop.SetSelectBox(index));
                shop.cardsForExchange[i] = Image("exchange" + (i + 1), merchant);
            }
            // Buying and exchanging share BuyCard, distinguished only by true or false.
            shop.buyBtn = Button("btn_Buy", merchant, () => shop.BuyCard(true));
            shop.exchangeBtn = Button("btn_Exchange", merchant, () => shop.BuyCard(false));

            var rare = Go("rareMerchant", canvas, active: false);
            // Both lists are created empty in the setter and filled by the loop. The field name
            // butotnList is used as it stands.
            var expensive = rare.Add<CardExpensive>(e => { e.butotnList = new List<Button>(); e.chooseImageList = new List<Image>(); });
            expensive.closeBtn = Button("btn_CloseRare", rare, label: "关闭");
            for (int i = 1; i <= 3; i++)
            {
                var button = Button("rare" + i, rare);
                expensive.butotnList.Add(button);
                expensive.chooseImageList.Add(Image("choose" + i, button.gameObject, "choose"));
                // Because the loop counts from 1, the image just added is at i - 1. Each choose
                // image starts disabled.
                expensive.chooseImageList[i - 1].enabled = false;
            }
            expensive.buyBtn = Button("btn_BuyRare", rare, label: "购买");
            expensive.sayText = Text("say", rare, "出售《蛋生少女骑士团》\n稀有卡片！\n小本生意，童叟无欺，\n手快有收手慢无了哈！");

            Button("btn_Merchant", canvas, () => merchant.SetActive(true), "商人");
            Button("btn_Rare", canvas, () => rare.SetActive(true), "稀有卡片");

            var machine = Go("cardMachine", canvas, 3, 2);
            var comeOut = Image("cardComeOut", machine, "cardComeOut").gameObject;
            // The output image is hidden at start. The CardMachine block below holds an
            // ActiveGameObject command that targets it.
            comeOut.SetActive(false);
            var birth = Go("birthSpot");
            var comeOutSpot = Go("comeOutSpot", y: -3);
            Go("CardBirthSpot").Add<CardBirthSpot>(c => { c.upMachineUI = machine; c.cardComeOutUI = comeOut; c.birthSpot = birth; c.cardComeOutSpot = comeOutSpot; });
            var bookSpot = Go("bookSpot");
            Go("BookStartedSpot").Add<BookStartedSpot>(b => { b.bookUI = book; b.spot = bookSpot; });
            // The shape scale of (2,3,2) differs from one, so the scene printout shows it.
            var sparkle = Go("sparkle", bookSpot).Add<ParticleSystem>(p => p.shapeScale = new Vector3(2, 3, 2));
            Go("CK_ParticleCtrl").Add<CK_ParticleCtrl>(p => p.particles = new[] { sparkle });

            var chart = Go("Flowchart");
            var flowchart = chart.Add<Flowchart>(f => f.variables.Add(new BooleanVariable("RandomThingOpened")));
            var show = chart.Add<ActiveGameObject>(a => a.targetGo = comeOut);
            // The block's message is "run" and not its name. The show command is also added to its
            // command list.
            chart.Add<Block>(b => { b.blockName = "CardMachine"; b.message = "run"; b.commandList.Add(show); });
            var handler = chart.Add<FlowchartHandler>(h => h.flowchart = flowchart);
            Button("btn_CardMachine", canvas, handler.SendRunToFlowChart, "抽卡");
            // The next-day button calls bottle.NextDay and also carries a
            // RandomThingsCtrlTheNextDayBtn pointing at the same flowchart that holds
            // RandomThingOpened.
            Button("btn_NextDay", canvas, bottle.NextDay, "下一天").gameObject.Add<RandomThingsCtrlTheNextDayBtn>(r => r.flowchart = flowchart);
        }

        /// <summary>Scene 8: the work episode's flow panels and the Dialogue Manager with its conversations.</summary>
        static void CkWork()
        {
            var canvas = Go("Canvas");
            // Each flow panel is a canvas child with a Text child. A button is added only when a
            // name is given, so flow2_talk and flow5 are the only panels with one.
            GameObject Flow(string name, string text, string button = null)
            {
                var go = Go(name, canvas);
                Text("Text", go, text);
                if (button != null) Button(button, go, label: "继续");
                return go;
            }
            Go("WorkController").Add<WorkController>(w =>
            {
                w.flow1_dateGo = Flow("flow1_date", "(date)");
                w.flow1_descGo = Flow("flow1_desc", "(description)");
                w.flow2_talkGo = Flow("flow2_talk", "(leave)", "btn_EnterCards");
                w.flow5Go = Flow("flow5", "(back at work)", "btn_Continue");
                w.flow6Go = Flow("flow6", "(result)");
                w.flow7Go = Flow("flow7", "(his talk)");
                w.flow8Go = Flow("flow8", "(later)");
                w.flow9Go = Flow("flow9", "(her talk)");
                w.flow10Go = Flow("flow10", "(the end)");
                w.flow11Go = Flow("flow11", "(his talk, failed)");
            });

            var dialogue = Go("Dialogue Manager", tag: "DialogueSystem");
            dialogue.Add<DialogueSystemEvents>();
            var db = dialogue.Add<DialogueSystemController>().initialDatabase;
            // Each (id, title) pair becomes a Conversation in the controller's initialDatabase,
            // with ids 9, 10, 11, 12 and 14.
            foreach (var (id, title) in new[] { (9, "CK_leave"), (10, "CK_nanzhu_talk"), (11, "CK_nvzhu_talk"), (12, "CK_end"), (14, "CK_nanzhu_talk_fail") })
                db.conversations.Add(new Conversation(id, title));
        }
    }
}
