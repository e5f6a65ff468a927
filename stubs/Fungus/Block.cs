// Stand-in for Fungus: Block (a named list of commands on the flowchart's object, started by a message) and Command (a step of a block).
using System.Collections.Generic;
using UnityEngine;

namespace Fungus
{
    public class Block : MonoBehaviour
    {
        public string blockName = "New Block";
        /// <summary>The Fungus message that starts this block (none: only ExecuteBlock starts it).</summary>
        public string message;
        public List<Command> commandList = new List<Command>();

        int activeIndex = -1;

        public bool IsExecuting()
        {
            return activeIndex >= 0;
        }

        /// <summary>Enters the first command; each command's Continue moves to the next.</summary>
        internal void Execute()
        {
            activeIndex = -1;
            Next(-1);
        }

        /// <summary>Enters the first enabled command after index; past the last the block stops.</summary>
        internal void Next(int index)
        {
            for (int i = index + 1; i < commandList.Count; i++)
            {
                var c = commandList[i];
                if (c == null || !c.enabled)
                    continue;
                activeIndex = i;
                c.ParentBlock = this;
                c.OnEnter();
                return;
            }
            activeIndex = -1;
        }

        internal int IndexOf(Command c)
        {
            return activeIndex >= 0 && activeIndex < commandList.Count && commandList[activeIndex] == c ? activeIndex : -1;
        }
    }

    public abstract class Command : MonoBehaviour
    {
        /// <summary>The block running this command.</summary>
        public Block ParentBlock { get; internal set; }

        /// <summary>Called when the block reaches this command; call Continue when done.</summary>
        public virtual void OnEnter()
        {
        }

        /// <summary>One line describing the command, as the block's list shows it.</summary>
        public virtual string GetSummary()
        {
            return "";
        }

        /// <summary>Moves the block to its next command (nothing if this command is no longer the running one).</summary>
        public void Continue()
        {
            var block = ParentBlock;
            if (block == null)
                return;
            int index = block.IndexOf(this);
            if (index >= 0)
                block.Next(index);
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class CommandInfoAttribute : System.Attribute
    {
        public CommandInfoAttribute(string category, string commandName, string helpText)
        {
        }
    }

    /// <summary>Fungus's draggable sprite; the scripts only switch dragging on and off.</summary>
    public class Draggable2D : MonoBehaviour
    {
        public bool DragEnabled { get; set; } = true;
    }
}
