// Stand-in for PlayMaker: the PlayMakerFSM component (global namespace), an FSM of one state whose actions run from its Start and Update, with its variables and events.
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    string fsmName;
    Fsm fsm;

    /// <summary>The FSM's name as its events print it; the object's name until one is set.</summary>
    public string FsmName
    {
        get { return string.IsNullOrEmpty(fsmName) ? name : fsmName; }
        set { fsmName = value; }
    }

    public Fsm Fsm
    {
        get
        {
            if (fsm == null)
                fsm = new Fsm(this);
            return fsm;
        }
    }

    public FsmVariables FsmVariables
    {
        get { return Fsm.Variables; }
    }

    /// <summary>Adds an action to the FSM's state, after its Reset as the editor does; returns it to be set up.</summary>
    public T AddAction<T>(T action) where T : FsmStateAction
    {
        action.Reset();
        Fsm.Actions.Add(action);
        return action;
    }

    public void SendEvent(string eventName)
    {
        Host.Log("[playmaker] " + FsmName + ": " + eventName);
    }

    public static void BroadcastEvent(string eventName)
    {
        Host.Log("[playmaker] broadcast " + eventName);
    }

    // Enters the state: each action's OnEnter.
    void Start()
    {
        var actions = Fsm.Actions;
        foreach (var a in actions.ToArray())
        {
            a.Fsm = Fsm;
            a.Finished = false;
            a.OnEnter();
        }
    }

    // Updates the actions that have not finished.
    void Update()
    {
        foreach (var a in Fsm.Actions.ToArray())
            if (!a.Finished)
                a.OnUpdate();
    }
}
