/*
 * Wraps a string in a UnityEngine.Object so events can carry text.
 */
namespace DXC
{
    public class PassString : UnityEngine.Object
    {
        public string passStr;
        public PassString(string inStr)
        {
            this.passStr = inStr;
        }
    }
}
