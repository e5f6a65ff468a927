/*
 * Plays the voice clip chosen by the dialogue Lua variable soundNum. Awake sets it to 0. Each
 * frame Update compares it with oldNum and, on a change, restarts the emitter with the new number
 * as its "dxc_vocal" parameter; it also pushes the value to that parameter every frame. If no
 * emitter is set, the object tagged "emitter" supplies one.
 */
using FMODUnity;
using PixelCrushers.DialogueSystem;
using UnityEngine;

namespace DXC
{
    public class SoundCtrl : MonoBehaviour
    {
        public StudioEventEmitter emitter;
        public int oldNum;
        public StudioParameterTrigger myTrigger;


        private void Awake()
        {
            DialogueLua.SetVariable("soundNum", 0);
        }
        // Update is called once per frame
        private void Update()
        {
            var intVal = DialogueLua.GetVariable("soundNum").AsInt;
            if (intVal != oldNum)
            {
                oldNum = intVal;
                PlayTargetAudio(oldNum);
            }
            if (emitter == null)
            {
                emitter = GameObject.FindWithTag("emitter").GetComponent<StudioEventEmitter>();
            }
            emitter.SetParameter("dxc_vocal", intVal, true);
        }

        private void Start()
        {
        }

        public void PlayTargetAudio(int soundNum)
        {
            if (emitter == null)
            {
                emitter = GameObject.FindWithTag("emitter").GetComponent<StudioEventEmitter>();
            }
            emitter.Stop();
            print("play cv");
            emitter.SetParameter("dxc_vocal", soundNum, true);
            emitter.Play();
        }

    }
}
