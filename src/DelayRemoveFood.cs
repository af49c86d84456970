/*
 * After a pickup, waits 1.2 seconds, clears the FinalIK Poser on the parent, makes the rigidbody
 * non-kinematic again and destroys the object.
 */
using UnityEngine;
using System.Collections;
using RootMotion.FinalIK;

public class DelayRemoveFood : MonoBehaviour {


    private Rigidbody r;
    private float resetDelay =1.2f;

    void Start ()
    {
        r = GetComponent<Rigidbody>();
    }

    void OnPickUp(Transform t)
    {
        // Stopping earlier coroutines means only the latest pickup's timer finishes.
        StopAllCoroutines();
        this.StartCoroutine(ResetObject(resetDelay));
    }

    IEnumerator ResetObject(float resetTime)
    {
        yield return new WaitForSeconds(resetTime);

        Poser poser = transform.parent.GetComponent<Poser>();

        if (poser != null)
        {
            poser.poseRoot = null;
            poser.weight = 0f;
        }

        if (r != null) r.isKinematic = false;
        Destroy(gameObject);
    }

}
