// Stand-in for Fungus: the Flowchart component with its typed variables, its blocks and the Fungus messages that start them.
using System.Collections.Generic;
using UnityEngine;

namespace Fungus
{
    public class Flowchart : MonoBehaviour
    {
        /// <summary>The flowchart's variables, filled by the scene.</summary>
        public List<Variable> variables = new List<Variable>();

        readonly HashSet<string> missingReported = new HashSet<string>();

        public Variable GetVariable(string key)
        {
            foreach (var v in variables)
                if (v != null && v.key == key)
                    return v;
            return null;
        }

        T Find<T>(string key) where T : Variable
        {
            var v = GetVariable(key) as T;
            if (v == null && missingReported.Add(key))
                Host.Log("[fungus] variable " + key + " not found in " + name);
            return v;
        }

        public int GetIntegerVariable(string key)
        {
            var v = Find<IntegerVariable>(key);
            return v == null ? 0 : v.Value;
        }

        public void SetIntegerVariable(string key, int value)
        {
            var v = Find<IntegerVariable>(key);
            if (v != null)
                v.Value = value;
        }

        public void SetBooleanVariable(string key, bool value)
        {
            var v = Find<BooleanVariable>(key);
            if (v != null)
                v.Value = value;
        }

        /// <summary>Runs the block with that name from its first command; false if there is none or it is already running.</summary>
        public bool ExecuteBlock(string blockName)
        {
            foreach (var b in GetComponents<Block>())
                if (b.blockName == blockName)
                    return ExecuteBlock(b);
            Host.Log("[fungus] block " + blockName + " not found in " + name);
            return false;
        }

        public bool ExecuteBlock(Block block)
        {
            if (block == null)
                return false;
            if (block.IsExecuting())
            {
                Host.Log("[fungus] block " + block.blockName + " is already executing");
                return false;
            }
            Host.Log("[fungus] block " + block.blockName);
            block.Execute();
            return true;
        }

        /// <summary>Runs this flowchart's blocks that listen for the message.</summary>
        public void SendFungusMessage(string messageName)
        {
            Host.Log("[fungus] message " + messageName);
            RunListeners(messageName);
        }

        /// <summary>Runs the blocks listening for the message in every active flowchart.</summary>
        public static void BroadcastFungusMessage(string messageName)
        {
            Host.Log("[fungus] broadcast " + messageName);
            foreach (var f in Host.FindAll<Flowchart>())
                f.RunListeners(messageName);
        }

        void RunListeners(string messageName)
        {
            foreach (var b in GetComponents<Block>())
                if (b.enabled && !string.IsNullOrEmpty(b.message) && b.message == messageName)
                    ExecuteBlock(b);
        }
    }
}
