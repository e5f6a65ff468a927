/*
 * Each frame copies eight PlayerPrefs floats into the FMOD emitter's parameters, so other code
 * steers the music by writing those keys. A key that has not been set reads as 0.
 */
using UnityEngine;
using FMODUnity;
public class FmodCtrl : MonoBehaviour
{
    StudioEventEmitter emitter;
    // Start is called before the first frame update
    void Start()
    {
        emitter = gameObject.GetComponent<StudioEventEmitter>();
    }

    // Update is called once per frame
    void Update()
    {
        // The BicycleEmo parameter reads the key _BicycleEmo, which has a leading underscore.
        emitter.SetParameter("BicycleEmo", PlayerPrefs.GetFloat("_BicycleEmo"));
        emitter.SetParameter("dxcEmo", PlayerPrefs.GetFloat("dxcEmo"));
        emitter.SetParameter("fmod_Global", PlayerPrefs.GetFloat("fmod_Global"));
        emitter.SetParameter("ckEmo", PlayerPrefs.GetFloat("ckEmo"));
        emitter.SetParameter("cardMachineEmo", PlayerPrefs.GetFloat("cardMachineEmo"));
        emitter.SetParameter("xrflEmo", PlayerPrefs.GetFloat("xrflEmo"));
        emitter.SetParameter("digEmo", PlayerPrefs.GetFloat("digEmo"));
        emitter.SetParameter("shootEmo", PlayerPrefs.GetFloat("shootEmo"));
    }

    public void Bicycle_ShutdownPara(string parameter,float value)
    {
        // A value set here for one of the eight parameters is overwritten on the next Update.
        emitter.SetParameter(parameter, value);
    }
}
