using System.Collections.Generic;
using UnityEngine;

namespace STUDY
{
    /// <summary>
    /// Event hub of the study chapter: listeners register per EVENT_TYPE and PostNotification calls
    /// each one's OnEvent in the order they registered. The first instance is kept across scene
    /// loads; a later one removes itself.
    /// </summary>
    public class EventManager : MonoBehaviour
    {
        private Dictionary<EVENT_TYPE, List<IListener>> listenersDic = new Dictionary<EVENT_TYPE, List<IListener>>();

        private static EventManager instance;
        public static EventManager Instance { get => instance; }

        void Awake()
        {
            if (instance == null)
            {
                instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                DestroyImmediate(this);
            }
        }

        public void AddListener(EVENT_TYPE eventType, IListener listener)
        {
            List<IListener> list = null;
            if (!listenersDic.TryGetValue(eventType, out list))
            {
                list = new List<IListener>();
                listenersDic.Add(eventType, list);
            }
            list.Add(listener);
        }

        /// <summary>
        /// The senders are cards, so each listener gets the ScriptableObject overload of OnEvent.
        /// </summary>
        public void PostNotification(EVENT_TYPE eventType, ScriptableObject sender, Object param = null)
        {
            List<IListener> list = null;
            if (!listenersDic.TryGetValue(eventType, out list)) return;

            // Destroyed listeners compare equal to null and are skipped.
            for (int i = 0; i < list.Count; i++)
            {
                if (!list[i].Equals(null))
                {
                    list[i].OnEvent(eventType, sender, param);
                }
            }
        }

        /// <summary>
        /// Drops the listeners destroyed with the previous scene.
        /// </summary>
        void OnLevelWasLoaded()
        {
            foreach (List<IListener> list in listenersDic.Values)
            {
                list.RemoveAll(x => x.Equals(null));
            }
        }
    }
}
