// Stand-in for Fungus: flowchart variables (Variable, VariableBase<T>, IntegerVariable, BooleanVariable); setting a new value prints it.
using System.Collections.Generic;
using UnityEngine;

namespace Fungus
{
    public abstract class Variable
    {
        /// <summary>The name the flowchart finds the variable by.</summary>
        public string key;
    }

    public abstract class VariableBase<T> : Variable
    {
        T value;

        protected VariableBase()
        {
        }

        protected VariableBase(string key, T value)
        {
            this.key = key;
            this.value = value;
        }

        /// <summary>The value; a change prints "[fungus] key = value".</summary>
        public T Value
        {
            get { return value; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(this.value, value))
                    return;
                this.value = value;
                Host.Log("[fungus] " + key + " = " + Format(value));
            }
        }

        static string Format(T v)
        {
            if (v is bool b)
                return b ? "true" : "false";
            return v == null ? "null" : v.ToString();
        }
    }

    public class IntegerVariable : VariableBase<int>
    {
        public IntegerVariable()
        {
        }

        public IntegerVariable(string key, int value = 0) : base(key, value)
        {
        }
    }

    public class BooleanVariable : VariableBase<bool>
    {
        public BooleanVariable()
        {
        }

        public BooleanVariable(string key, bool value = false) : base(key, value)
        {
        }
    }
}
