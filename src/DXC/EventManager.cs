/*
 * Routes events from senders to registered listeners by event type. One instance survives scene
 * loads and holds a dictionary from each EVENT_TYPE to its list of IListener objects. AddListener
 * fills the dictionary, PostNotification walks one list calling OnEvent, and RemoveRendundancies,
 * run after each level load, drops destroyed listeners and types left with none. Other scripts
 * reach it through the static Instance, so this Awake must run before they register.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DXC
{
    public class EventManager : MonoBehaviour
    {
        /// <summary>
        /// 保存需要监听对应事件的所有对象，如果触发了某个事件
        /// 从对应的列表中获得对象，调用对应的方法
        /// </summary>
        private Dictionary<EVENT_TYPE, List<IListener>> listenersDic = new Dictionary<EVENT_TYPE, List<IListener>>();

        //事件管理通过单例实现
        private static EventManager instance;
        /// <summary>
        /// The setter discards any value, so instance is only ever assigned in Awake.
        /// </summary>
        public static EventManager Instance { get => instance; set { } }

        private void Awake()
        {
            //只在第一次加载的时候实例化
            if (instance == null)
            {
                instance = this; //在这个函数内，this代表脚本存在的那个实例
                //说明这是第一次实例化，下次不会执行，永远为最先实例化的脚本。不允许被其他的脚本实例化替代
                DontDestroyOnLoad(this.gameObject);    //保证切换场景不被删除，永远只保留一份
            }
            else
            {
                // DestroyImmediate(this) removes only this component, so the duplicate's
                // GameObject stays in the scene.
                DestroyImmediate(this);  //如果是第二次实例化。通过第一次实例化的先判断直接把第二次的实例化销毁
            }
        }

        /// <summary>
        /// 外部添加事件监听的接口
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="listener"></param>
        public void AddListener(EVENT_TYPE eventType, IListener listener)
        {
            //尝试获取当前事件的监听者列表
            List<IListener> tmpList = null;
            // A listener added twice is stored twice and receives each event twice.
            if (listenersDic.TryGetValue(eventType, out tmpList))
            {
                tmpList.Add(listener);
            }
            else    //如果没有 创建一个列表 并把这个监听者添加进去
            {
                tmpList = new List<IListener>();
                tmpList.Add(listener);
                listenersDic.Add(eventType, tmpList);
            }
        }

        /// <summary>
        /// 事件发送
        /// </summary>
        /// <param name="eventType">事件类型,可以自由选择,避免switch判定,节约性能</param>
        /// <param name="param">事件取出对应的信息所需要的参数</param>
        public void PostNotification(EVENT_TYPE eventType, Component sender, UnityEngine.Object param = null)
        {
            //先去事件表里找有没有 eventType 这个事件
            List<IListener> tmpList = null;
            if (!listenersDic.TryGetValue(eventType, out tmpList)) return;

            //调用这个事件下所有监听者的响应函数
            for (int i = 0; i < tmpList.Count; i++)
            {
                // Calling Equals(null) through the interface reaches UnityEngine.Object's override
                // when the listener is a component, and that override reports a destroyed
                // component as equal to null.
                if (!tmpList[i].Equals(null))   //增加了安全性判断 如删除掉的监听者不会调用响应函数 
                {
                    tmpList[i].OnEvent(eventType, sender, param);
                }
            }
        }

        public void RemoveEvent(EVENT_TYPE eventType)
        {
            // Drops the whole list for the type, so every listener of it stops receiving it until
            // it registers again.
            listenersDic.Remove(eventType);
        }

        /// <summary>
        /// 大部分存储的监听者都会统一销毁，主要是字典中那些已经经被销毁的物体还存在于字典中如果
        /// 调用事件会产生错误
        /// </summary>
        public void RemoveRendundancies()
        {
            Dictionary<EVENT_TYPE, List<IListener>> tmpDic = new Dictionary<EVENT_TYPE, List<IListener>>();
            foreach (KeyValuePair<EVENT_TYPE, List<IListener>> o in listenersDic)
            {
                // Walking backwards keeps the remaining indexes valid, since RemoveAt(i) only
                // shifts entries after i.
                for (int i = o.Value.Count - 1; i >= 0; i--)  //遍历对象的字典里面每一个对象的监听者  
                {
                    if (o.Value[i].Equals(null))      //如果监听者是空，证明已经被销毁 清除出字典
                        o.Value.RemoveAt(i);
                }                                       //在执行完上一个循环后 剩下的就是没有被销毁的对象，直接加入另一个字典
                // Types whose lists end up empty are left out of the rebuilt dictionary.
                if (o.Value.Count > 0)
                { tmpDic.Add(o.Key, o.Value); }
            }
            listenersDic = tmpDic;          //将新的字典存入listener
        }

        private void OnLevelWasLoaded()     //场景加载的时候调用，清除已销毁的监听者。
        {
            RemoveRendundancies();
        }


    }
}
