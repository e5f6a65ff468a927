/*
 * Wraps an int so it can be passed where a UnityEngine.Object is expected.
 */
using UnityEngine;

namespace Dig
{
    public class PassInt : UnityEngine.Object
    {
        public int value;

        public PassInt(int _i)
        {
            value = _i;
        }
    }
}
