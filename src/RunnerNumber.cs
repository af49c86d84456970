/*
 * Flies a collectible to a point in front of the camera when the Player touches it. It speaks the
 * item's name, and its description if set, through EnglishStudyManager, then shrinks away and
 * destroys itself. The path and rotation tweens run together, and the rotation's completion drives
 * each next step.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class RunnerNumber : MonoBehaviour {
    [Header("Name:ItemName")]
    public string itemName;

    [Header("Description:ItemDecsription")]
    public bool hasDescription = false;
    public string description;

    private Transform cameraObj;
    private Vector3 Pos1 = new Vector3(0, 1, 3.5f);
    EnglishStudyManager english;

    void Start()
    {
        cameraObj = FindObjectOfType<PlayerCamera>().transform;
        english = FindObjectOfType<EnglishStudyManager>();
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.tag.Equals("Player"))
        {
            // Turning off the BoxCollider keeps a second contact from restarting the sequence.
            gameObject.GetComponent<BoxCollider>().enabled = false;
            // Parenting to the camera makes the local-space path below follow the camera.
            transform.parent = cameraObj;
            MoveToCenter();
        }
    }

    void MoveToCenter()
    {
        Vector3[] vector3s = new Vector3[3];
        vector3s[0] = transform.localPosition;
        vector3s[2] = Pos1;
        // The middle point sits 2 units above the target, offset by a third of the start's x and
        // z. From (3,0,9) it is (1,3,6.5), which makes an arc.
        vector3s[1] = new Vector3(vector3s[2].x + vector3s[0].x / 3, vector3s[2].y + 2, vector3s[2].z + vector3s[0].z / 3);
        transform.DOLocalPath(vector3s, 1.5f, PathType.CatmullRom, PathMode.Full3D);
        transform.DORotate(Vector3.forward * 360 + Vector3.up * 180, 1.5f, RotateMode.FastBeyond360).OnComplete(ObjOnCenter);
    }

    void ObjOnCenter()
    {
        if (english)
        {
            EnglishMenuUI.main.setLetterBg(itemName);
            if (hasDescription)
            {
                english.SpeakOut(itemName + ". " + description);
            }
            else
            {
                english.SpeakOut(itemName);
            }
        }
        // Shrinks to 0.19 while speaking, then MoveToUp waits one second before a 2-second drop,
        // spin and shrink to zero.
        transform.DOScale(Vector3.one * 0.19f, 1f);
        StartCoroutine(MoveToUp());
    }

    IEnumerator MoveToUp()
    {
        yield return new WaitForSeconds(1f);
        transform.DOLocalMove(Pos1 + Vector3.down * 5, 2f);
        transform.DORotate((Vector3.forward + Vector3.up) * 360, 2f, RotateMode.FastBeyond360).OnComplete(DestorySelf);
        transform.DOScale(Vector3.zero, 2f);
    }

    void DestorySelf()
    {
        DestroyImmediate(gameObject);
    }


}
