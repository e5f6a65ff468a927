/*
 * Each frame copies the Fungus flowchart's integer angry into the float PlayerPrefs key xrflEmo,
 * after Start sets fmod_Global to 4.
 */
using UnityEngine;
using Fungus;

public class XRFL_FmodCtlIn : MonoBehaviour
{


    Flowchart flowchart;

    void Start()
    {
        flowchart = gameObject.GetComponent<Flowchart>();
        PlayerPrefs.SetFloat("fmod_Global", 4);
    }


    void Update()
    {
     
        //声明传入值
        PlayerPrefs.SetFloat("xrflEmo", flowchart.GetIntegerVariable("angry"));
    }

}
