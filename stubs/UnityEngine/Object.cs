// Stand-in for UnityEngine's object model: Object, ScriptableObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            if (other == null) return destroyed;
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Host.Clone(original, null, true);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Host.Clone(original, parent, false);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Host.Clone(original, parent, false);
        }

        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            return Host.Clone(original, parent, worldPositionStays);
        }

        public static void Destroy(Object obj)
        {
            Host.Destroy(obj, false);
        }

        public static void DestroyImmediate(Object obj)
        {
            Host.Destroy(obj, true);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            if (go.transform.parent != null)
            {
                Host.Log("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.kept = true;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var so = (T)Host.Create(typeof(T));
            so.name = "";
            Host.AwakeAsset(so);
            return so;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.transform; } }
        public string tag { get { return go.tag; } }

        public override string name
        {
            get { return go != null ? go.name : base.name; }
            set { if (go != null) go.name = value; else base.name = value; }
        }

        public bool CompareTag(string tag)
        {
            return go.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return go.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return go.GetComponentInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return go.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                var mb = this as MonoBehaviour;
                if (mb != null && mb.awoken && !destroyed && go.activeInHierarchy && !go.asset)
                {
                    Host.Call(mb, value ? "OnEnable" : "OnDisable");
                    // Unity does not stop a MonoBehaviour's coroutines when only the component is
                    // disabled. It stops them when the component is destroyed or its GameObject is
                    // deactivated. This stub, however, stops every coroutine of the behaviour as
                    // soon as enabled turns false on an awake, active, non-asset object.
                    if (!value) Host.StopCoroutines(mb);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
