// Stand-in for NGUI (UILabel): a label widget that holds its text and alpha; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text { get; set; } = "";

    public float alpha { get; set; } = 1f;
}
