// Stand-in for the Dialogue System for Unity (PixelCrushers.DialogueSystem.CharacterInfo): a conversation participant.
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public class CharacterInfo
    {
        public Transform transform;

        public CharacterInfo(Transform transform, bool isPlayer)
        {
            this.transform = transform;
            IsPlayer = isPlayer;
        }

        public bool IsPlayer { get; private set; }
    }
}
