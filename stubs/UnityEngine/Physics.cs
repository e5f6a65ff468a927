// Stand-in for Unity's cameras and physics: an orthographic Camera, box colliders (2D and 3D) sized
// by their object's scale, whose overlaps the host turns into trigger messages, and point raycasts
// under the pointer.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Host.FindAll<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); }
        }

        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        float UnitsPerPixel { get { return 2 * orthographicSize / pixelHeight; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - pixelWidth / 2f) * UnitsPerPixel, c.y + (p.y - pixelHeight / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + pixelWidth / 2f, (p.y - c.y) / UnitsPerPixel + pixelHeight / 2f, p.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray { origin = ScreenToWorldPoint(new Vector3(p.x, p.y, 0)) };
        }

        internal bool Sees(Vector3 p)
        {
            var c = transform.position;
            float halfHeight = orthographicSize, halfWidth = orthographicSize * pixelWidth / pixelHeight;
            return p.x >= c.x - halfWidth && p.x <= c.x + halfWidth && p.y >= c.y - halfHeight && p.y <= c.y + halfHeight;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    /// <summary>A 3D box around the object's position (size, grown by the object's scale).</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(Collider2D o)
        {
            Vector3 a = transform.position, b = o.transform.position;
            Vector2 s = Physics.Scaled(transform, size), t = Physics.Scaled(o.transform, o.size);
            return System.Math.Abs(a.x - b.x) * 2 < s.x + t.x && System.Math.Abs(a.y - b.y) * 2 < s.y + t.y;
        }

        internal bool Contains(Vector3 p)
        {
            return Physics.Contains(transform, size, p);
        }
    }

    /// <summary>A 2D box around the object's position (size, grown by the object's scale).</summary>
    public class BoxCollider2D : Collider2D
    {
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform { get { return collider?.transform; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics
    {
        /// <summary>Every active 3D box collider under the ray's x, y, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Ray ray)
        {
            return Host.FindColliders3D(ray.origin).Select(c => new RaycastHit { collider = c }).ToArray();
        }

        /// <summary>A box's size grown by the scale of its object and of the object's parents, as in Unity.</summary>
        internal static Vector2 Scaled(Transform t, Vector2 size)
        {
            for (; t != null; t = t.parent) size = new Vector2(size.x * System.Math.Abs(t.localScale.x), size.y * System.Math.Abs(t.localScale.y));
            return size;
        }

        /// <summary>Whether a point's x, y is in the box of that size (scaled) around the object.</summary>
        internal static bool Contains(Transform t, Vector2 size, Vector3 p)
        {
            Vector3 c = t.position;
            size = Scaled(t, size);
            return System.Math.Abs(p.x - c.x) * 2 <= size.x && System.Math.Abs(p.y - c.y) * 2 <= size.y;
        }
    }

    public static class Physics2D
    {
        /// <summary>With a zero direction: the topmost active 2D collider under the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return new RaycastHit2D { collider = Host.FindColliders2D(origin).FirstOrDefault() };
        }
    }
}
