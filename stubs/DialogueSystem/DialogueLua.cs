// Stand-in for the Dialogue System for Unity (PixelCrushers.DialogueSystem): DialogueLua variables, kept in a dictionary, and Lua.Result.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public static class DialogueLua
    {
        static readonly Dictionary<string, object> variables = new Dictionary<string, object>();

        static DialogueLua()
        {
            Host.Reset += variables.Clear;
        }

        public static void SetVariable(string variable, object value)
        {
            variables[variable] = value;
        }

        /// <summary>The variable's value (nil when it was never set).</summary>
        public static Lua.Result GetVariable(string variable)
        {
            object value;
            variables.TryGetValue(variable, out value);
            return new Lua.Result(value);
        }
    }

    public static class Lua
    {
        public struct Result
        {
            readonly object value;

            public Result(object value)
            {
                this.value = value;
            }

            /// <summary>The value as an int: numbers truncated, true 1, numeric strings parsed, anything else 0.</summary>
            public int AsInt
            {
                get
                {
                    switch (value)
                    {
                        case null:
                            return 0;
                        case bool b:
                            return b ? 1 : 0;
                        case string s:
                            double d;
                            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0;
                        case System.IConvertible c:
                            return (int)c.ToDouble(CultureInfo.InvariantCulture);
                        default:
                            return 0;
                    }
                }
            }
        }
    }
}
