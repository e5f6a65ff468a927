// Stand-in for FMOD for Unity (FMODUnity): StudioEventEmitter keeps its playing state and parameters and prints each change; StudioParameterTrigger is a type only.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace FMODUnity
{
    public class StudioEventEmitter : MonoBehaviour
    {
        bool playing;
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public void Play()
        {
            if (playing)
                return;
            playing = true;
            Host.Log("[fmod] " + name + " play");
        }

        public void Stop()
        {
            if (!playing)
                return;
            playing = false;
            Host.Log("[fmod] " + name + " stop");
        }

        /// <summary>Sets a parameter of the event; a new value prints "[fmod] object name = value".</summary>
        public void SetParameter(string name, float value, bool ignoreseekspeed = false)
        {
            float old;
            if (parameters.TryGetValue(name, out old) && old == value)
                return;
            parameters[name] = value;
            Host.Log("[fmod] " + this.name + " " + name + " = " + value.ToString(CultureInfo.InvariantCulture));
        }
    }

    public class StudioParameterTrigger : MonoBehaviour
    {
    }
}
