/*
 * Pairs dialog text with the action to run on confirm, as an event param.
 */
using System;

namespace DXC
{
    public class PassNPC: UnityEngine.Object
    {
        public string passStr;
        public Action action;
        public PassNPC(string inStr, Action inAction)
        {
            this.passStr = inStr;
            this.action = inAction;
        }
    }
}
