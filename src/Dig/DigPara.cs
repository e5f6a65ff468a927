/*
 * Payload for CLICKER_CLICK and DIG events: a board location, description lines, a cost and a
 * category. The location-only constructor is the one DigFloorController.Dig posts. The two shorter
 * constructors leave category at the enum's default value.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Dig
{
    public class DigPara : UnityEngine.Object
    {
        public Vector3 loc;
        public List<string> descTextList;
        public int consume;

        public Clicker_Category category;
        public DigPara(Vector3 _loc)
        {
            loc = _loc;
            descTextList = new List<string>();
            consume = 0;
        }

        public DigPara(Vector3 _loc, List<string> _inListText, int _consume)
        {
            loc = _loc;
            descTextList = _inListText;
            consume = _consume;
        }

        public DigPara(Vector3 _loc, List<string> _inListText, int _consume, Clicker_Category _category)
        {
            loc = _loc;
            descTextList = _inListText;
            consume = _consume;
            category = _category;
        }
    }
}
