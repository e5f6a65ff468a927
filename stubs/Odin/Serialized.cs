// Stand-in for Odin Inspector (Sirenix.OdinInspector, Sirenix.Serialization): the Odin-serialized base classes, plain Unity ones here, and the Sirenix.Serialization namespace.
using UnityEngine;

namespace Sirenix.OdinInspector
{
    public abstract class SerializedMonoBehaviour : MonoBehaviour
    {
    }

    public abstract class SerializedScriptableObject : ScriptableObject
    {
    }
}

namespace Sirenix.Serialization
{
    /// <summary>Nothing here is called; the scripts import the namespace.</summary>
    internal static class Namespace
    {
    }
}
