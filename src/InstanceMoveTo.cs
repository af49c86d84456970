/*
 * Slides the object across its parent's local space by a fixed per-frame offset, stopping once
 * within one step of destination.
 */
using UnityEngine;




public class InstanceMoveTo : MonoBehaviour
{
    public Vector2 speed = Vector2.zero;
    public Vector2 destination = Vector2.zero;
    void Update()
    {
        // Stops stepping once the remaining distance is no more than one step's length, e.g. speed
        // (3,4) halts within 5 units, without snapping.
        if(Vector2.Distance(new Vector2(transform.localPosition.x , transform.localPosition.y),destination) > Vector2.Distance(Vector2.zero, speed))
        {
            transform.localPosition = new Vector3(transform.localPosition.x + speed.x, transform.localPosition.y + speed.y, transform.localPosition.z);
        }
    }
}
