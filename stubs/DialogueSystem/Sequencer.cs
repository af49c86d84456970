// Stand-in for the Dialogue System for Unity (PixelCrushers.DialogueSystem.Sequencer): only the two participants a
// command reads; the host sets them. It parses and runs no sequences.
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public class Sequencer : MonoBehaviour
    {
        public Transform Speaker { get; set; }

        public Transform Listener { get; set; }
    }
}
