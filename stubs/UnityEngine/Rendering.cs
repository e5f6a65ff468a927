// Stand-in for Unity's rendering components and art assets: sprites and controllers are blank
// placeholders with a name; renderers, the Animator, LineRenderer and ParticleSystem keep their state.
// A controller's events stand in for its clips' animation events, which the Animator calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    /// <summary>Its events stand in for its clips' animation events: on a trigger ("" for the clip the
    /// object starts with), the method called on the object and after how many seconds.</summary>
    public class RuntimeAnimatorController : Object
    {
        public List<(string trigger, string method, float delay)> events = new List<(string, string, float)>();
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        [NonSerialized] internal bool wasVisible;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public bool flipX;
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }
    }

    /// <summary>Keeps its controller and parameters; there are no clips, only the controller's events,
    /// called on its object (as SendMessage) once their trigger is set or the object starts.</summary>
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        static readonly List<(Animator animator, string method, double at)> pending = new List<(Animator, string, double)>();

        static Animator()
        {
            Host.TweenStep += Step;
            Host.Reset += pending.Clear;
        }

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && v is bool b && b; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = "trigger"; Play(name); }

        /// <summary>Schedules the events of a trigger ("" when the object starts); a clip already
        /// playing is not restarted by its trigger.</summary>
        internal void Play(string trigger)
        {
            if (runtimeAnimatorController == null) return;
            foreach (var e in runtimeAnimatorController.events)
                if (e.trigger == trigger && !pending.Exists(p => p.animator == this && p.method == e.method))
                    pending.Add((this, e.method, Host.time + e.delay));
        }

        /// <summary>Calls the events that are due, on objects still active.</summary>
        static void Step()
        {
            foreach (var p in pending.FindAll(p => Host.time >= p.at - 1e-6))
            {
                pending.Remove(p);
                if (p.animator.enabled && p.animator.gameObject.activeInHierarchy) Host.SendMessage(p.animator.gameObject, p.method);
            }
        }
    }

    public class ParticleSystem : Component
    {
        public Vector3 shapeScale = Vector3.one;

        public ShapeModule shape { get { return new ShapeModule(this); } }

        /// <summary>Stops emitting: there are no particles here, so nothing changes.</summary>
        public void Stop()
        {
        }

        /// <summary>A view on the system's shape settings: writes go to the system.</summary>
        public struct ShapeModule
        {
            readonly ParticleSystem system;

            internal ShapeModule(ParticleSystem system)
            {
                this.system = system;
            }

            public Vector3 scale { get { return system.shapeScale; } set { system.shapeScale = value; } }
        }
    }
}
