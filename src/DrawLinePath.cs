/*
 * Draws a circle of radius r in the XZ plane with n segments; point n repeats point 0 to close the
 * loop.
 */
using UnityEngine;

public class DrawLinePath : MonoBehaviour
{
    public LineRenderer LR;
    public int n;
    public float r;

    void Start()
    {
        LR = GetComponent<LineRenderer>();
        LR.positionCount = n + 1;
        for (int i = 0; i < n + 1; i++)
        {
            // With n 4 and r 1 the points are (0,0,1), (1,0,0), (0,0,-1), (-1,0,0), then (0,0,1)
            // again.
            float x = Mathf.Sin(360f * i / n * Mathf.Deg2Rad) * r;
            float z = Mathf.Cos(360f * i / n * Mathf.Deg2Rad) * r;
            LR.SetPosition(i, new Vector3(x, 0f, z));
        }
    }
}
