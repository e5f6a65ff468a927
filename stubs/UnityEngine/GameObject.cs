// Stand-in for UnityEngine.GameObject: a named object in the hierarchy with its components, tag and active state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal Transform tr;
        [NonSerialized] internal bool self = true;
        [NonSerialized] internal bool asset;
        [NonSerialized] internal bool kept;

        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws when a tag is set that is not
        /// defined in its tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            tr = new Transform();
            tr.go = this;
            components.Add(tr);
            Host.Register(this);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return self; } }

        public bool activeInHierarchy
        {
            get { return self && !destroyed && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (self == value) return;
            bool was = activeInHierarchy;
            self = value;
            bool now = activeInHierarchy;
            if (was != now) Host.ActiveChanged(this, now);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Host.Create(type);
            Host.Attach(this, c);
            Host.AwakeIfLive(this, c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components)
                if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }

        /// <summary>The object itself is always searched, then each child that is not switched off
        /// itself, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            var own = GetComponent<T>();
            if (own != null) return own;
            for (int i = 0; i < tr.childCount; i++)
            {
                var child = tr.GetChild(i).gameObject;
                var found = child.self ? child.GetComponentInChildren<T>() : default(T);
                if (found != null) return found;
            }
            return default(T);
        }

        public T GetComponentInParent<T>()
        {
            for (var t = tr; t != null; t = t.parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>
        /// A tag that no active object carries gives null here without any check of the tag itself;
        /// Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (var go in Host.SceneObjects())
                if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }
    }
}
