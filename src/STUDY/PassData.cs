/*
 * Small payload classes carried by EventManager notifications: a string, an int, a lesson category
 * with a value, or a string paired with a callback. Each derives from UnityEngine.Object and is
 * built with new, copying its constructor arguments into public fields.
 */
using UnityEngine;
using UnityEngine.Events;
namespace STUDY
{
    public class PassNPC : Object
    {
        public string passStr;
        public System.Action action;
        public PassNPC(string inStr, System.Action inAction)
        {
            this.passStr = inStr;
            this.action = inAction;
        }
    }
    public class PassString : Object
    {
        public string passStr;

        public PassString(string inStr)
        {
            this.passStr = inStr;
        }
    }

    public class PassInt : Object
    {
        public int passValue;

        public PassInt(int inInt)
        {
            this.passValue = inInt;
        }
    }

    public class PassLessionValue : Object
    {
        public LESSION_CATEGORY category;
        public int passValue;

        public PassLessionValue(LESSION_CATEGORY _category, int _value)
        {
            this.category = _category;
            this.passValue = _value;
        }
    }




}
