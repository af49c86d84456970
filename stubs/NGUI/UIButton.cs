// Stand-in for NGUI (UIButton): holds the name of the sprite shown in the button's normal state.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public string normalSprite { get; set; } = "";
}
