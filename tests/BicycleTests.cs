/*
 * Plays the bicycle and back scenes by command lines such as click, wait, call and key, then
 * checks labels, button states, Fungus and PlayMaker variables and the log text that Run returns.
 * Each Run starts the scene afresh: the second Run in the five-steps test begins again with all 20
 * steps. Example.Commands.Execute continues the scene already running. A click starts a timed
 * move, so most checks wait 2 seconds for the rider to reach the next junction before reading
 * position or buttons.
 */
using System.Linq;
using Fungus;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    public class BicycleTests
    {
        /// <summary>
        /// Reads only Button.interactable, not whether the object is active.
        /// </summary>
        static bool On(string button)
        {
            return Find(button).GetComponent<Button>().interactable;
        }

        static Bicycle_PlayerCtrl Rider()
        {
            return Find("Rider").GetComponent<Bicycle_PlayerCtrl>();
        }

        static int Var(string key)
        {
            return Find("Flowchart").GetComponent<Flowchart>().GetIntegerVariable(key);
        }

        /// <summary>
        /// Each trip is a right click and a left click with 2 seconds after each, so it costs two
        /// steps and brings the rider back to where it began; Trips(7) spends 14 of the 20 steps.
        /// </summary>
        static string Trips(int n)
        {
            return string.Concat(Enumerable.Repeat("click btn_Right\nwait 2\nclick btn_Left\nwait 2\n", n));
        }

        [Fact]
        public void ARideCostsAStepStopsOnTheNextJunctionAndCountsTheCoinOnTheWay()
        {
            Run("bicycle");
            Assert.Equal("剩余20步", Text("txt_Steps"));
            Assert.Equal("0/10", Text("txt_Coins"));
            Assert.Equal(20, Find("StepsSlider").GetComponent<Slider>().value);
            Assert.False(On("btn_Up") || On("btn_Down"));

            // By 0.7 s the step is paid and the coin counted, the rider is about 0.36 of the way
            // to x = -1, the coin is scaled up, and both side arrows stay off until arrival.
            Example.Commands.Execute("click btn_Left");
            Example.Commands.Execute("wait 0.7");
            Assert.Equal("剩余19步", Text("txt_Steps"));
            Assert.Equal("1/10", Text("txt_Coins"));
            Assert.True(Find("Coin1").transform.localScale.x > 1);
            Assert.False(On("btn_Left") || On("btn_Right"));
            Assert.Equal(-0.36f, Rider().transform.position.x, 2);

            // At 2 s in total the rider sits on the junction at (-1, 0, 0), the coin is hidden,
            // and the Flowchart integers agree with the labels.
            Example.Commands.Execute("wait 1.3");
            Assert.False(Find("Coin1").activeSelf);
            Assert.Equal(new Vector3(-1, 0, 0), Rider().transform.position);
            Assert.True(On("btn_Up") && On("btn_Right"));
            Assert.False(On("btn_Left") || On("btn_Down"));
            Assert.Equal((19, 1, 10), (Var("stepsLeft"), Var("currentCoins"), Var("targetCoins")));

            // ResetStepsLeft restores the coin label as well as the steps.
            Example.Commands.Execute("call Rider Bicycle_PlayerCtrl.ResetStepsLeft");
            Assert.Equal(("剩余20步", "0/10"), (Text("txt_Steps"), Text("txt_Coins")));
        }

        [Fact]
        public void GatesBlockUntilOpenedAndTheSchoolEndsTheRide()
        {
            // Up at the first junction runs the guard block instead of moving, so no step is paid
            // and the rider stays put.
            var output = Run("bicycle", "click btn_Left\nwait 2\nclick btn_Up\nwait 1");
            Assert.Contains("[fungus] block dialogue_Guard", output);
            Assert.Equal("剩余19步", Text("txt_Steps"));
            Assert.Equal(new Vector3(-1, 0, 0), Rider().transform.position);

            // Only left, up through the opened gate, right and the final up move the rider, so 20
            // - 4 = 16 steps remain; the first, blocked up and the down cost nothing.
            output = Example.Commands.Run("bicycle", "click btn_Left\nwait 2\nclick btn_Up\ncall Rider Bicycle_PlayerCtrl.SetGateInstantRoad true\n"
                + "call Rider Bicycle_PlayerCtrl.RestDirectionsOptions true\nclick btn_Up\nwait 2\nclick btn_Right\nwait 2\nclick btn_Down\n"
                + "call Rider Bicycle_PlayerCtrl.RestDirectionsOptions false\nclick btn_Up\nwait 2");
            Assert.False(Find("InnerGate").activeSelf);
            Assert.Contains("[fungus] block dialogue_OutGate", output);
            // Arrival prints its message, then broadcasts and runs school_Attached, in that order.
            Assert.Contains("到达学校门口！\n[fungus] broadcast school_Attached\n[fungus] block school_Attached", output);
            Assert.Equal(new Vector3(0, 2, 0), Rider().transform.position);
            Assert.Equal("剩余16步", Text("txt_Steps"));
            Assert.Equal("3/10", Text("txt_Coins"));
        }

        [Fact]
        public void AHiddenBackGateClosesItsWayDown()
        {
            Run("bicycle", "click btn_Left\nwait 2\nclick btn_Up\ncall Rider Bicycle_PlayerCtrl.SetGateInstantRoad true\n"
                + "call Rider Bicycle_PlayerCtrl.RestDirectionsOptions true\nclick btn_Up\nwait 2\nclick btn_Right\nwait 2\n"
                + "call Rider Bicycle_PlayerCtrl.SetOutGateInvisible false\ncall Rider Bicycle_PlayerCtrl.RestDirectionsOptions false");
            Assert.False(On("btn_Down"));
            Assert.True(On("btn_Up") && On("btn_Left"));
        }

        [Fact]
        public void TheEstateCardSetsHasCardAndHides()
        {
            Run("bicycle", "click btn_Right\nwait 2");
            Assert.False(Find("EstateCard").activeSelf);
            Assert.True(Find("Flowchart").GetComponent<Flowchart>().GetVariable("HasCard") is BooleanVariable { Value: true });
        }

        [Fact]
        public void UnderFiveStepsShakesAndTheLastStepEndsTheRun()
        {
            // Trips(7) plus one right spends 15 steps: at 5 left there is no shake, and the next
            // click, leaving 4, sets the HUD's isShake.
            Run("bicycle", Trips(7) + "click btn_Right\nwait 2");
            var shake = Find("HUD").GetComponent<PlayMakerFSM>().FsmVariables.GetFsmBool("isShake");
            Assert.False(shake.Value);
            Example.Commands.Execute("click btn_Left");
            Assert.True(shake.Value);

            // Ten trips spend all 20 steps and end at the origin; reaching 0 sets stepsLeft,
            // broadcasts TimesUp and runs that block, in that order.
            var output = Run("bicycle", Trips(10));
            Assert.Contains("[fungus] stepsLeft = 0\n[fungus] broadcast TimesUp\n[fungus] block TimesUp", output);
            Assert.Equal(Vector3.zero, Rider().transform.position);
        }

        [Fact]
        public void ChangeDirectTurnsClockwiseOrCounterClockwise()
        {
            // The rider faces left: a clockwise turn gives up, and the counter-clockwise call
            // gives down, not left, so each turn is taken from currentDirection, which stays left.
            Run("bicycle", "call Rider Bicycle_PlayerCtrl.ChangeDirect true");
            Assert.Equal(Bicycle.PlayerCurrentDirection.up, Rider().nextDirection);
            Example.Commands.Execute("call Rider Bicycle_PlayerCtrl.ChangeDirect false");
            Assert.Equal(Bicycle.PlayerCurrentDirection.down, Rider().nextDirection);
            Assert.Equal(Bicycle.PlayerCurrentDirection.left, Rider().currentDirection);
        }

        [Fact]
        public void TheShopCyclesSpritesSavesAndGoesBack()
        {
            // Three head clicks end at index 0 and one wheel click at index 1; sprite names count
            // from 1 (head1, wheel2) while PlayerPrefs keep the 0-based index, and both wheels
            // follow one setting. Calling BicycleOptionsBtnClicked with seat logs an error line.
            var output = Run("bicycle", "click btn_Head\nclick btn_Head\nclick btn_Head\nclick btn_Wheel\nclick btn_Save\nclick btn_Back\n"
                + "call BikeShop Bicycle_MakeUp.BicycleOptionsBtnClicked seat");
            Assert.Equal("head1", Find("Head").GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal("wheel2", Find("WheelR").GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal("wheel2", Find("WheelL").GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal((0, 0, 1), (PlayerPrefs.GetInt("Bicycle_Head"), PlayerPrefs.GetInt("Bicycle_Body"), PlayerPrefs.GetInt("Bicycle_Wheels")));
            Assert.Contains("[fungus] block bought", output);
            Assert.Contains("[error] 出错了！", output);
        }

        [Fact]
        public void SceneryMovesTheBoyAnimSwapsAndEventsForward()
        {
            var output = Run("bicycle", "wait 1\ncall Boy Bicycle_BoyStaticMove.SetSpeed 1\ncall Boy Bicycle_BoyStaticMove.Accelary\n"
                + "call Boy Bicycle_BoyStaticMove.SetBoyAnim false\ncall DiaFunctions Bicycle_DiaFuntions.BrodcastPMEvent goShop");
            // The background scrolls at 3 units per second of game time; just after Accelary the
            // boy's speed is about 1.64 and a second later it is back at the 1 given to SetSpeed.
            Assert.Equal(3 * Time.time, Find("Background").transform.localPosition.x, 3);
            var boy = Find("Boy").GetComponent<Bicycle_BoyStaticMove>();
            Assert.Equal(1.64f, boy.speed, 3);
            // Starting the scene also hides Mask and gives btn_Left a 0.1 hit threshold, which in
            // Unity lets clicks on pixels of lower alpha pass through.
            Assert.Equal("manAnim", boy.animator.runtimeAnimatorController.name);
            Assert.False(Find("Mask").activeSelf);
            Assert.Equal(0.1f, Find("btn_Left").GetComponent<Image>().alphaHitTestMinimumThreshold);
            Assert.Contains("[playmaker] DiaFSM: goShop", output);
            Example.Commands.Execute("wait 1");
            Assert.Equal(1, boy.speed, 1);
        }

        [Fact]
        public void BackPlayerWalksWithTheArrowKeys()
        {
            // Holding RightArrow for 1 s leaves the player at x = 5 facing right with move false;
            // one frame of LeftArrow flips the sprite, sets move and shifts x by 0.1.
            Run("back", "key RightArrow 1");
            var player = Find("Player");
            Assert.Equal(5, player.transform.position.x, 3);
            Assert.False(player.GetComponent<SpriteRenderer>().flipX);
            Assert.False(player.GetComponent<Animator>().GetBool("move"));
            Host.PressKey("LeftArrow");
            Host.Frame();
            Assert.True(player.GetComponent<SpriteRenderer>().flipX);
            Assert.True(player.GetComponent<Animator>().GetBool("move"));
            Assert.Equal(4.9f, player.transform.position.x, 3);
        }
    }
}
