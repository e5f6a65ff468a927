// Stand-in for PlayMaker (HutongGames.PlayMaker): Fsm, FsmStateAction, the Fsm variable types and the action attributes.
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public class Fsm
    {
        readonly PlayMakerFSM owner;

        internal Fsm(PlayMakerFSM owner)
        {
            this.owner = owner;
            Variables = new FsmVariables(this);
        }

        public GameObject GameObject { get { return owner.gameObject; } }
        public string Name { get { return owner.FsmName; } }
        public FsmVariables Variables { get; }

        /// <summary>The actions of the FSM's one state, in order.</summary>
        internal List<FsmStateAction> Actions { get; } = new List<FsmStateAction>();

        /// <summary>The FSM's own object: the scripts leave their owner defaults unset.</summary>
        public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
        {
            return GameObject;
        }
    }

    public abstract class FsmStateAction
    {
        public Fsm Fsm { get; internal set; }
        internal bool Finished { get; set; }

        /// <summary>Sets the action's fields to their defaults.</summary>
        public virtual void Reset()
        {
        }

        public virtual void OnEnter()
        {
        }

        public virtual void OnUpdate()
        {
        }

        /// <summary>Stops the action's updates.</summary>
        public void Finish()
        {
            Finished = true;
        }
    }

    public class FsmVariables
    {
        readonly Fsm fsm;
        readonly Dictionary<string, FsmBool> bools = new Dictionary<string, FsmBool>();

        internal FsmVariables(Fsm fsm)
        {
            this.fsm = fsm;
        }

        /// <summary>The named bool variable, created (false) if the FSM has none yet.</summary>
        public FsmBool GetFsmBool(string name)
        {
            FsmBool v;
            if (!bools.TryGetValue(name, out v))
            {
                v = new FsmBool(name) { owner = fsm };
                bools[name] = v;
            }
            return v;
        }
    }

    public abstract class NamedVariable
    {
        public string Name { get; set; }
        public bool UseVariable { get; set; }
    }

    public class FsmBool : NamedVariable
    {
        internal Fsm owner;
        bool value;

        public FsmBool()
        {
        }

        public FsmBool(string name)
        {
            Name = name;
        }

        /// <summary>The value; a change of a variable of an FSM prints "[playmaker] fsm: name = value".</summary>
        public bool Value
        {
            get { return value; }
            set
            {
                if (this.value == value)
                    return;
                this.value = value;
                if (owner != null)
                    Host.Log("[playmaker] " + owner.Name + ": " + Name + " = " + (value ? "true" : "false"));
            }
        }
    }

    public class FsmVector3 : NamedVariable
    {
        public Vector3 Value { get; set; }
    }

    /// <summary>An action's target object; unset, it is the FSM's owner.</summary>
    public class FsmOwnerDefault
    {
    }

    public enum UIHint
    {
        FsmVector3
    }

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public sealed class ActionCategoryAttribute : System.Attribute
    {
        public ActionCategoryAttribute(string category)
        {
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class RequiredFieldAttribute : System.Attribute
    {
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class CheckForComponentAttribute : System.Attribute
    {
        public CheckForComponentAttribute(System.Type type0)
        {
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class UIHintAttribute : System.Attribute
    {
        public UIHintAttribute(UIHint hint)
        {
        }
    }

    /// <summary>PlayMaker's tooltip; UnityEngine has none in this stand-in (files import both).</summary>
    [System.AttributeUsage(System.AttributeTargets.All)]
    public sealed class TooltipAttribute : System.Attribute
    {
        public TooltipAttribute(string text)
        {
        }
    }
}
