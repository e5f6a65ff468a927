/*
 * Links UI events to Fungus and to the audio state. One method sends the run message to a
 * flowchart. The other stores a card machine mood as a number in PlayerPrefs.
 */
using UnityEngine;
using Fungus;
using TMPro;
using UnityEngine.UI;

public class FlowchartHandler : MonoBehaviour
{
    public Flowchart flowchart;

    public void SendRunToFlowChart()
    {
        flowchart.SendFungusMessage("run");
    }

    public enum CardMachineStates
    {
        idle,
        start,
        again,
        cum
    }

    public void SetCardMachineState(CardMachineStates state)
    {
        // Stores idle as 0, start as 1, again as 2 and cum as 3 under cardMachineEmo, which
        // FmodCtrl copies to its emitter every frame.
        switch (state)
        {
            case CardMachineStates.idle:
                PlayerPrefs.SetFloat("cardMachineEmo", 0);
                break;
            case CardMachineStates.start:
                PlayerPrefs.SetFloat("cardMachineEmo", 1);
                break;
            case CardMachineStates.again:
                PlayerPrefs.SetFloat("cardMachineEmo", 2);
                break;
            case CardMachineStates.cum:
                PlayerPrefs.SetFloat("cardMachineEmo", 3);
                break;
            default:
                break;
        }
    }
}
