// Stand-in for UnityEngine.Transform: position, rotation and scale in a parent/child hierarchy
// (world position = parent position + parent rotation applied to the local position).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTr;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentTr; } }

        public Vector3 position
        {
            // A parent's scale is left out of the world position here, unlike Unity, where a
            // parent's scale also multiplies the local position.
            get { return parentTr == null ? localPosition : parentTr.position + parentTr.rotation * localPosition; }
            set { localPosition = parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * (value - parentTr.position); }
        }

        public Quaternion rotation
        {
            get { return parentTr == null ? localRotation : parentTr.rotation * localRotation; }
            set { localRotation = parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * value; }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>Finds a child by name, or by a path of names separated by '/'.</summary>
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            var pos = position;
            var rot = rotation;
            bool was = go.activeInHierarchy;
            parentTr?.children.Remove(this);
            parentTr = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
            if (p != null && p.go.asset) Host.Prefab(go);
            bool now = go.activeInHierarchy;
            if (was != now) Host.ActiveChanged(go, now);
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.Self ? rotation * translation : translation;
        }
    }
}
