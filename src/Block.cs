using UnityEngine;

public class Block : MonoBehaviour
{
    public int score = 10;
    public int coin = 1;

    // Read by GameBreakManager through its cached array, after the block itself is gone.
    public bool BlockIsDestroyed = false;

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.GetComponent<Ball>() != null)
        {
            BlockIsDestroyed = true;
            GameBreakManager.instance.SetScore(score);
            GameBreakManager.instance.SetCoin(coin);
            Destroy(gameObject);
        }
    }
}
