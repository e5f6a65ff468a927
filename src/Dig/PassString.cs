/*
 * Wraps a string so it can be passed where a UnityEngine.Object is expected.
 */
using UnityEngine;


namespace Dig
{
    public class PassString : UnityEngine.Object
    {
        public string str;

        public PassString(string _s)
        {
            str = _s;
        }
    }
}
