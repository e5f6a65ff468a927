using UnityEngine;

namespace Shoot
{
    /// <summary>
    /// Implemented by anything that registers with EventManager.AddListener.
    /// </summary>
    public interface IListener
    {
        void OnEvent(EVENT_TYPE eventType, Component sender, Object param = null);
    }
}
