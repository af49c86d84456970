// Stand-in for the Dialogue System for Unity (PixelCrushers.DialogueSystem.DialogueManager): only the current
// conversant, which the host sets; it runs no conversations.
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public static class DialogueManager
    {
        static DialogueManager()
        {
            EngineHost.AddResetHook(() => CurrentConversant = null);
        }

        /// <summary>The NPC of the current conversation; set by the host, null after EngineHost.Reset.</summary>
        public static Transform CurrentConversant { get; set; }
    }
}
