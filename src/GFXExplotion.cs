using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

/// <summary>
/// Effect object lives about 0.1 seconds, then destroys itself through Invoke.
/// </summary>
public class GFXExplotion : MonoBehaviour
{



    // Start is called before the first frame update
    void Start()
    {
            Invoke("Fade", 0.1f);

    }
    private void Fade()
    {
        Destroy(gameObject);
    }
    // Update is called once per frame
    void Update()
    {
       
    }
}
