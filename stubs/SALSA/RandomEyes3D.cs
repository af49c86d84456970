// Stand-in for SALSA's RandomEyes3D (CrazyMinnow.SALSA.RandomEyes3D): a plain stand-in, the eyes do not move.
// It keeps the two blink switches src uses: the randomBlink field and SetBlink's state (BlinkEnabled).
using UnityEngine;

namespace CrazyMinnow.SALSA
{
    public class RandomEyes3D : MonoBehaviour
    {
        public bool randomBlink = true;

        /// <summary>Host: the state SetBlink last set (true until set).</summary>
        public bool BlinkEnabled { get; private set; } = true;

        public void SetBlink(bool status)
        {
            BlinkEnabled = status;
        }
    }
}
