/*
 * Base for NPCs that can be talked to. Talk posts TALK_NPC with desc and the virtual DoingAction
 * wrapped in a PassNPC, so the dialog that receives it can run a subclass's action on confirm.
 * Awake caches the data of the object tagged Player for subclasses.
 */
using System;
using UnityEngine;

namespace DXC
{
    public class NPCBase : MonoBehaviour
    {
        protected Action doingAction;
        protected DXCPlayerData playerData;
        public string desc;
        private void Awake()
        {
            playerData = GameObject.FindWithTag("Player").GetComponent<DXCPlayerData>();
        }
        private void Start()
        {
            doingAction = DoingAction;
        }

        public virtual void DoingAction()
        {
        }

        public virtual void Talk()
        {
            PassNPC pass = new PassNPC(desc, DoingAction);
            EventManager.Instance.PostNotification(EVENT_TYPE.TALK_NPC, this, pass);
        }

    }
}
