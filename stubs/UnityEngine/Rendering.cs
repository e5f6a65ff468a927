// Stand-in for Unity's rendering components and art assets: sprites and controllers are blank
// placeholders with a name; renderers, the Animator, LineRenderer and ParticleSystem keep their state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class RuntimeAnimatorController : Object
    {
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

    /// <summary>Keeps its controller and parameters; there are no clips, so nothing plays.</summary>
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && v is bool b && b; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = "trigger"; }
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
