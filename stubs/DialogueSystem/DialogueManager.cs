// Stand-in for the Dialogue System for Unity (PixelCrushers.DialogueSystem): the Dialogue Manager (DialogueSystemController), its database of conversations, the static DialogueManager and the open conversation.
using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    /// <summary>A conversation of the database: its ID, title and the objects that take part.</summary>
    public class Conversation
    {
        public int id;
        public string title;
        /// <summary>The actor first, then the other participants; each gets OnConversationEnd.</summary>
        public List<GameObject> participants = new List<GameObject>();

        public Conversation(int id, string title, params GameObject[] participants)
        {
            this.id = id;
            this.title = title;
            this.participants.AddRange(participants);
        }
    }

    public class DialogueDatabase
    {
        public List<Conversation> conversations = new List<Conversation>();

        public Conversation GetConversation(string title)
        {
            foreach (var c in conversations)
                if (c != null && c.title == title)
                    return c;
            return null;
        }
    }

    /// <summary>The Dialogue Manager component.</summary>
    public class DialogueSystemController : MonoBehaviour
    {
        public DialogueDatabase initialDatabase = new DialogueDatabase();

        /// <summary>Opens the conversation with that title, replacing an open one.</summary>
        public void StartConversation(string title)
        {
            DialogueManager.Open(this, title);
        }
    }

    public static class DialogueManager
    {
        static DialogueSystemController instance;
        static DialogueSystemController openManager;
        static Conversation open;
        static int lastConversationID = -1;

        static DialogueManager()
        {
            Host.Reset += () =>
            {
                instance = null;
                openManager = null;
                open = null;
                lastConversationID = -1;
            };
        }

        /// <summary>The Dialogue Manager of the loaded scenes (null if there is none).</summary>
        public static DialogueSystemController Instance
        {
            get
            {
                if (instance == null)
                {
                    var all = Host.FindAll<DialogueSystemController>();
                    instance = all.Count > 0 ? all[0] : null;
                }
                return instance;
            }
        }

        /// <summary>The ID of the last conversation that ended (-1 before any).</summary>
        public static int LastConversationID
        {
            get { return lastConversationID; }
        }

        public static void StartConversation(string title)
        {
            var manager = Instance;
            if (manager == null)
            {
                Host.Log("[dialogue] no Dialogue Manager to start " + title);
                return;
            }
            Open(manager, title);
        }

        internal static void Open(DialogueSystemController manager, string title)
        {
            var db = manager.initialDatabase;
            var conversation = db == null ? null : db.GetConversation(title);
            if (conversation == null)
            {
                Host.Log("[dialogue] conversation '" + title + "' not found in the database");
                return;
            }
            openManager = manager;
            open = conversation;
            Host.Log("[dialogue] " + title);
        }

        /// <summary>
        /// Ends the open conversation, as the player clicking through it: sets LastConversationID,
        /// invokes every active DialogueSystemEvents' onConversationEnd, then sends
        /// OnConversationEnd(actor) to the Dialogue Manager's object and each participant.
        /// </summary>
        public static void StopConversation()
        {
            if (open == null)
                return;
            var conversation = open;
            var manager = openManager;
            open = null;
            openManager = null;
            lastConversationID = conversation.id;
            Host.Log("[dialogue] end " + conversation.title);

            var targets = new List<GameObject>();
            if (manager != null)
                targets.Add(manager.gameObject);
            foreach (var p in conversation.participants)
                if (p != null && !targets.Contains(p))
                    targets.Add(p);
            Transform actor = null;
            foreach (var p in conversation.participants)
                if (p != null)
                {
                    actor = p.transform;
                    break;
                }

            foreach (var events in Host.FindAll<DialogueSystemEvents>())
                events.conversationEvents.onConversationEnd.Invoke(actor);
            foreach (var go in targets)
                if (go != null)
                    Host.SendMessage(go, "OnConversationEnd", actor);
        }
    }
}
