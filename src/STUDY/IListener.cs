using UnityEngine;

namespace STUDY
{
    /// <summary>
    /// Implemented by anything that registers with EventManager.AddListener. Cards are
    /// ScriptableObjects, so their posts arrive through the ScriptableObject overload.
    /// </summary>
    public interface IListener
    {
        void OnEvent(EVENT_TYPE eventType, Component sender, Object param = null);
        void OnEvent(EVENT_TYPE eventType, ScriptableObject sender, Object param = null);
    }
}
