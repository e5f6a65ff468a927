/*
 * Builds the XRFL scene: a Fungus flowchart with an integer "angry" variable and three blocks, a
 * UI controller tying the restart panel, angry slider and flowchart together, two PlayMaker-driven
 * line renderers, a draggable card, and an explosion template used through Prefab.
 */
using com.belvotix.playmaker.actions;
using Fungus;
using UnityEngine;
using static Example.Build;

namespace Example
{
    static partial class Scenes
    {
        /// <summary>Scene 3: the XRFL flowchart (angry, blocks Start, Run and Reveal), the angry meter
        /// with its restart panel, the music value, the Fungus and PlayMaker glue, the explosions
        /// and the way home.</summary>
        static void Xrfl()
        {
            var canvas = Go("Canvas");
            var fc = Go("Flowchart");
            var flowchart = fc.Add<Flowchart>(f => f.variables.Add(new IntegerVariable("angry")));
            fc.Add<XRFL_FmodCtlIn>();
            // Both start inactive and are the targets of the Reveal block's two commands.
            var door = Go("Door", active: false);
            var lamp = Go("Lamp", active: false);
            fc.Add<Block>(b => b.blockName = "Start");
            // Only Run carries a message, "run"; Start and Reveal set none.
            fc.Add<Block>(b => { b.blockName = "Run"; b.message = "run"; });
            fc.Add<Block>(b =>
            {
                b.blockName = "Reveal";
                // Each ActiveGameObject is added as a component on the flowchart object and also
                // listed in the block, door before lamp.
                b.commandList.Add(fc.Add<ActiveGameObject>(a => a.targetGo = door));
                b.commandList.Add(fc.Add<ActiveGameObject>(a => a.targetGo = lamp));
            });

            var panel = Go("RestartPanel", canvas);
            Go("UI").Add<XRFUIController>(u =>
            {
                u.restartPanelGo = panel;
                u.restartBtn = Button("btn_Restart", panel, label: "重来");
                u.myFlowChart = flowchart;
                u.angrySlider = Slider("AngrySlider", canvas, 10);
            });
            Go("ResetController").Add<ResetController>();
            Go("SendSignal").Add<SendSignal>();
            Go("FlowchartHandler").Add<FlowchartHandler>(h => h.flowchart = flowchart);
            var card = Go("Card", x: 2);
            card.Add<Draggable2D>();
            card.Add<CardDraggableCtrl>();

            // Rope goes at x 1 with everyFrame true, Beam at x -1 with everyFrame false; both sit
            // at y 2 with oriPos (0, -2, 0).
            foreach (var (name, every) in new[] { ("Rope", true), ("Beam", false) })
            {
                var line = Go(name, x: every ? 1 : -1, y: 2);
                line.Add<LineRenderer>();
                var action = line.Add<PlayMakerFSM>().AddAction(new LineRenderAction());
                action.oriPos.Value = new Vector3(0, -2, 0);
                action.everyFrame = every;
            }

            var explosion = Go("Explosion");
            // The template's Animator and SpriteRenderer both start disabled.
            explosion.Add<Animator>(a => a.enabled = false);
            explosion.Add<SpriteRenderer>(s => { s.sprite = Sprite("explosion"); s.enabled = false; });
            Go("Destroyer", explosion).Add<Explosion_Destroyer>();
            // ControlExposion is handed Prefab(explosion) rather than the template itself, with
            // timeInterval 2.
            Go("Explosions").Add<ControlExposion>(c => { c.exploGo = Prefab(explosion); c.timeInterval = 2; });
            Go("CustomScript").Add<CustomScript>(c => c.timeToWait = 2);
        }
    }
}
