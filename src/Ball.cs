using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class Ball : MonoBehaviour
{
    public Vector2 launchVelocity = new Vector2(3f, 6f);

    // Below this height the ball is lost.
    public float bottom = -6f;

    bool launched = false;

    public void Launch()
    {
        // A tap after the quit dialog's No launches again; a ball in flight keeps its course.
        if (!launched)
        {
            launched = true;
            GetComponent<Rigidbody2D>().velocity = launchVelocity;
        }
    }

    void Update()
    {
        if (transform.position.y < bottom)
        {
            Destroy(gameObject);
        }
    }
}
