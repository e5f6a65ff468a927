/*
 * Routes game events between scripts through one persistent instance. Listeners register per
 * EVENT_TYPE with AddListener. PostNotification then calls OnEvent on each listener registered for
 * that type, in registration order, passing the sender and an optional Unity Object as payload.
 * All callers share one listener table. After each scene load, the table is pruned of destroyed
 * listeners and of event types left with no listeners.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Shoot
{
    public class EventManager : MonoBehaviour
    {
        private static EventManager instance;
        public static EventManager Instance
        {
            get { return instance; }
            // Assignments through the property are discarded; only Awake sets the instance.
            set { return; }
        }
        void Awake()
        {
            // The first instance to wake becomes the shared one and survives scene loads; a later
            // one removes only this component, leaving its GameObject in place.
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


        //events
        private Dictionary<EVENT_TYPE, List<IListener>> listenersDic = new Dictionary<EVENT_TYPE, List<IListener>>();

        /// <summary>
        /// Appends to the existing list for this type or creates one; a listener added twice is
        /// called twice per post.
        /// </summary>
        public void AddListener(EVENT_TYPE eventType, IListener listener)
        {
            List<IListener> list = null;

            if (listenersDic.TryGetValue(eventType, out list))
            {
                list.Add(listener);
                return;
            }

            //上面条件无法执行，说明字典中没有事件对应的键， 重新添加新的键值
            list = new List<IListener>();
            list.Add(listener);
            listenersDic.Add(eventType, list);
        }

        /// <summary>
        /// 发送通知
        /// </summary>
        /// <param name="eventType">事件类型</param>
        /// <param name="sender"></param>
        /// <param name="param">事件参数</param>
        public void PostNotification(EVENT_TYPE eventType, Component sender, Object param = null)
        {
            List<IListener> list = null;

            //如果没有事件，则返回
            if (!listenersDic.TryGetValue(eventType, out list))
            {
                return;
            }
            for (int i = 0; i < list.Count; i++)
            {
                // Destroyed Unity objects compare equal to null, so this skips listeners whose
                // object no longer exists without removing them from the list.
                if (!list[i].Equals(null))
                {
                    list[i].OnEvent(eventType, sender, param);
                }
            }
        }

        /// <summary>
        /// Drops every listener for this type at once; later posts of it do nothing until something
        /// registers again.
        /// </summary>
        public void RemoveEvent(EVENT_TYPE eventType)
        {
            listenersDic.Remove(eventType);
        }

        public void RemoveRendundancies()
        {
            Dictionary<EVENT_TYPE, List<IListener>> newListenerDic = new Dictionary<EVENT_TYPE,List<IListener>>();

            foreach (KeyValuePair<EVENT_TYPE, List<IListener>> pair in listenersDic)
            {
                // Walks backwards so RemoveAt does not shift an unvisited entry into the current
                // slot; editing the lists is allowed here because the dictionary itself is not
                // changed while it is enumerated.
                for (int i = pair.Value.Count - 1; i >= 0; i--)
                {
                    if (pair.Value[i].Equals(null))
                    {
                        pair.Value.RemoveAt(i);
                    }
                }
                // Types with no live listeners are left out of the rebuilt table.
                if (pair.Value.Count > 0)
                {
                    newListenerDic.Add(pair.Key, pair.Value);
                }
            }
            listenersDic = newListenerDic;
        }
        
        /// <summary>
        /// Unity calls this after a new scene loads, once objects from the old scene have been
        /// destroyed.
        /// </summary>
        void OnLevelWasLoaded()
        {
            RemoveRendundancies();
        }

    }

}
