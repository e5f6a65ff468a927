/*
 * Exercises the xrfl scene through the same command harness. Setting the Fungus flowchart's angry
 * variable drives a slider and saved preferences, and restart and signal calls run flowchart
 * blocks or change scene. Line renderers place their points, spawned explosions expire on a timer,
 * and a custom script logs from a function and a coroutine. Commands address scene objects and
 * methods by name, and waits advance time so updates and coroutines can run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    public class XrflTests
    {
        [Fact]
        public void TheAngryMeterFollowsTheFlowchartAndRestartRunsStart()
        {
            // Setting angry to 3 must show on the slider and be saved as 3 and 4 under the two
            // keys after one 0.1-second wait.
            Run("xrfl", "call Flowchart Flowchart.SetIntegerVariable angry 3\nwait 0.1");
            Assert.Equal(3, Find("AngrySlider").GetComponent<Slider>().value);
            Assert.Equal((3f, 4f), (PlayerPrefs.GetFloat("xrflEmo"), PlayerPrefs.GetFloat("fmod_Global")));
            Assert.False(Find("RestartPanel").activeSelf);

            // The restart button must run the Start block and leave the panel hidden again.
            var output = Run("xrfl", "call UI XRFUIController.ShowRestart\nclick btn_Restart");
            Assert.Contains("[fungus] block Start", output);
            Assert.False(Find("RestartPanel").activeSelf);

            // The preference is set before the reload so the scene starts with a saved count of 2.
            // The signal then clears it, marks the scene finished and by 0.6 seconds has switched
            // to home.
            Run("xrfl", "call PlayerPrefs.SetInt _angry 2\ncall SceneManager.LoadScene xrfl\nwait 0.1\ncall SendSignal SendSignal.SeeYouNextWeek\nwait 0.6");
            Assert.Equal(0, PlayerPrefs.GetInt("_angry"));
            Assert.Equal(1, PlayerPrefs.GetInt("hasFinishXiaRiFalang"));
            Assert.Equal("home", Host.ActiveSceneName);
        }

        [Fact]
        public void ActiveGameObjectActivatesItsTargetAndTheBlockGoesOn()
        {
            // The Reveal block activates both targets and goes on, so the run message sent
            // afterwards is logged before the Run block starts.
            var output = Run("xrfl", "call Flowchart Flowchart.ExecuteBlock Reveal\ncall FlowchartHandler FlowchartHandler.SendRunToFlowChart");
            Assert.True(Find("Door").activeSelf && Find("Lamp").activeSelf);
            Assert.Contains("[fungus] message run\n[fungus] block Run", output);
        }

        [Fact]
        public void LinePointsFollowOriPosAndTheOwnerOnceOrEveryFrame()
        {
            Run("xrfl");
            // Both objects are moved after loading, so the following wait shows what each renderer
            // reads in later frames.
            Find("Rope").transform.localPosition = new Vector3(3, 1, 0);
            Find("Beam").transform.localPosition = new Vector3(-3, 1, 0);
            Example.Commands.Execute("wait 0.1");
            var rope = Find("Rope").GetComponent<LineRenderer>();
            var beam = Find("Beam").GetComponent<LineRenderer>();
            // Rope's first point stays at (0,-2,0) while its second matches the new position.
            // Beam's second point stays at (-1,2,0) instead of following its move to (-3,1,0).
            Assert.Equal(new Vector3(0, -2, 0), rope.GetPosition(0));
            Assert.Equal(new Vector3(3, 1, 0), rope.GetPosition(1));
            Assert.Equal(new Vector3(-1, 2, 0), beam.GetPosition(1));
        }

        [Fact]
        public void ExplosionsAppearEachIntervalAndAreGoneAfterTheirTime()
        {
            // Nothing spawns by 1.9 seconds, but exactly one explosion exists by 2.1, placed
            // within x -3..3 and y -5..5.
            Run("xrfl", "wait 1.9");
            Assert.DoesNotContain(Host.SceneObjects(), o => o.name == "Explosion(Clone)");
            Example.Commands.Execute("wait 0.2");
            var boom = Host.SceneObjects().Single(o => o.name == "Explosion(Clone)");
            Assert.True(boom.GetComponent<SpriteRenderer>().enabled && boom.GetComponent<Animator>().enabled);
            Assert.InRange(boom.transform.position.x, -3, 3);
            Assert.InRange(boom.transform.position.y, -5, 5);
            // By 3.5 seconds it has been destroyed; Unity's overloaded equality makes a destroyed
            // object compare equal to null.
            Example.Commands.Execute("wait 1.4");
            Assert.True(boom == null);

            // At 4.2 seconds another explosion exists, and calling Destroyer removes it without
            // waiting out its time.
            Example.Commands.Execute("wait 0.7");
            boom = Find("Explosion(Clone)");
            Example.Commands.Execute("call Destroyer Explosion_Destroyer.Destroyer");
            Assert.True(boom == null);
        }

        [Fact]
        public void CustomScriptLogsAndWaits()
        {
            // The coroutine's final log is not out after 1.9 seconds, but it is after 2 seconds in
            // a fresh run.
            var output = Run("xrfl", "call CustomScript CustomScript.MyFunction\ncall CustomScript CustomScript.MyCoroutine\nwait 1.9");
            Assert.Contains("Called my function", output);
            Assert.Contains("Called my coroutine", output);
            Assert.DoesNotContain("Coroutine finished", output);
            Assert.Contains("Coroutine finished", Run("xrfl", "call CustomScript CustomScript.MyCoroutine\nwait 2"));
        }
    }
}
