// Stand-in for NGUI (UITexture): a texture widget that holds the texture it shows; nothing is drawn.
using UnityEngine;

public class UITexture : MonoBehaviour
{
    public Texture mainTexture { get; set; }
}
