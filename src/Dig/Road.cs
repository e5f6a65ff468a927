/*
 * A clicker that keeps DigClicker's start-up, ignores mouse-up, and always reports itself
 * walkable; desc holds its text.
 */
using DG.Tweening;
using UnityEngine;

namespace Dig {
    public class Road : DigClicker {
        public string desc;
        public override void Start () {
            base.Start ();
        }

        /// <summary>
        /// #取消 UP 事件，这样Dig的事件会少响应。
        /// </summary>
        public override void OnMouseUp () {
        }

        public bool IsWalkable () {
            return true;
        }
    }
}
