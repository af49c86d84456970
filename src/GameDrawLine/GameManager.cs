using UnityEngine;

namespace GameDrawLine
{
    /// <summary>
    /// The draw-line game runs while is_rune is true; the exit dialog clears it to pause play.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public bool is_rune = true;
    }
}
