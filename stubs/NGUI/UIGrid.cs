// Stand-in for NGUI (UIGrid): lays its active children out in rows of cells.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;

    public float cellHeight = 200f;

    /// <summary>Children per row; 0 puts them all in one row.</summary>
    public int maxPerLine;

    /// <summary>Places the active direct children, in order, left to right then downward, one cell apart (z kept).</summary>
    public void Reposition()
    {
        List<Transform> children = new List<Transform>();
        foreach (Transform t in GetComponentsInChildren<Transform>())
        {
            if (t.parent == transform)
            {
                children.Add(t);
            }
        }
        for (int i = 0; i < children.Count; i++)
        {
            int column = maxPerLine > 0 ? i % maxPerLine : i;
            int row = maxPerLine > 0 ? i / maxPerLine : 0;
            Vector3 p = children[i].localPosition;
            children[i].localPosition = new Vector3(column * cellWidth, -row * cellHeight, p.z);
        }
    }
}
