// Stand-in for Odin Inspector (Sirenix.OdinInspector, Sirenix.Serialization): the Odin-serialized base classes, plain Unity ones here, and the OdinSerialize attribute.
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
    [System.AttributeUsage(System.AttributeTargets.Field | System.AttributeTargets.Property)]
    public sealed class OdinSerializeAttribute : System.Attribute
    {
    }
}
