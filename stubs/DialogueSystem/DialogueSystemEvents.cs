// Stand-in for the Dialogue System for Unity (PixelCrushers.DialogueSystem): DialogueSystemEvents with its conversation events, invoked when a conversation ends.
using UnityEngine;
using UnityEngine.Events;

namespace PixelCrushers.DialogueSystem
{
    public class TransformEvent : UnityEvent<Transform>
    {
    }

    public class ConversationEvents
    {
        /// <summary>Invoked with the conversation's actor when a conversation ends.</summary>
        public TransformEvent onConversationEnd = new TransformEvent();
    }

    public class DialogueSystemEvents : MonoBehaviour
    {
        public ConversationEvents conversationEvents = new ConversationEvents();
    }
}
