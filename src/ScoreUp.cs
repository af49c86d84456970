/*
 * Floats a UI Text by a per-frame offset, halts it at stopTime, fades it out over 0.2 seconds at
 * fadeOutTime, then destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreUp : MonoBehaviour
{
    public Vector3 speed = new Vector3(0f, 10f,0f);
    public float stopTime = 0.2f;
    public float fadeOutTime = 0.4f;

    void Start()
    {
        Invoke("Stop", stopTime);
        Invoke("FadeOut", fadeOutTime);
        // With the defaults the object is destroyed at 0.8 seconds.
        Invoke("DestroyText", fadeOutTime + 0.4f);

    }
    private void Stop()
    {
        speed = Vector3.zero;
    }
    private void FadeOut()
    {
        GetComponent<Text>().CrossFadeAlpha(0f, 0.2f, false);
    }
    private void DestroyText()
    {
        Destroy(gameObject);
    }
    // Update is called once per frame
    void Update()
    {
        transform.localPosition += speed;
    }

    public string SetColorHex(string col)
    {
        // For example "#ff0000" on text "100" gives "<color=#ff0000>100</color>"; a second call
        // nests another tag around it.
        string addColor = $"<color={col}>{GetComponent<Text>().text}</color>";
        GetComponent<Text>().text = addColor;
        return addColor;
    }
}
