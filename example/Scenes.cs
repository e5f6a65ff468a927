using System;
using System.Linq;
using UnityEngine;

namespace Example
{
    /// <summary>The build's scene list: each scene's name, index and the method that builds it (one
    /// file a scene).</summary>
    static partial class Scenes
    {
        /// <summary>
        /// Each entry gives its index explicitly rather than taking it from array position. home
        /// sits at position 12 but has index 13.
        /// </summary>
        static readonly (string name, int index, Action build)[] all =
        {
            ("start", 0, Start),
            ("bicycle", 1, Bicycle),
            ("back", 2, Back),
            ("xrfl", 3, Xrfl),
            ("dxc", 4, Dxc),
            ("dig_floor", 5, DigFloor),
            ("dig_map", 6, DigMap),
            ("DigFloorEnd", 7, DigFloorEnd),
            ("ck_work", 8, CkWork),
            ("ck_cards", 9, CkCards),
            ("study", 10, Study),
            ("shoot", 11, Shoot),
            ("home", 13, Home),
        };

        /// <summary>
        /// Builds a new array on every call, so changing it does not affect the list.
        /// </summary>
        public static string[] Names { get { return all.Select(s => s.name).ToArray(); } }

        public static bool Has(string name)
        {
            return all.Any(s => s.name == name);
        }

        public static void Register()
        {
            foreach (var s in all) Host.RegisterScene(s.name, s.index, s.build);
        }
    }
}
