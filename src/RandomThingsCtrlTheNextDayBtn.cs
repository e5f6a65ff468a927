/*
 * Sets the flowchart flag RandomThingOpened to true while this object is enabled and to false
 * while it is disabled.
 */
using UnityEngine;
using Fungus;

public class RandomThingsCtrlTheNextDayBtn : MonoBehaviour
{
    public Flowchart flowchart;

    private void OnEnable()
    {
        flowchart.SetBooleanVariable("RandomThingOpened", true);
    }
    private void OnDisable()
    {
        flowchart.SetBooleanVariable("RandomThingOpened", false);
    }
}
