/*
 * Runs a bath sequence when this object is enabled. With the guide UI present, it waits deleytime,
 * advances the guide and fires both the enter and exit reactions. Otherwise, if cleanliness is 55
 * or less, it waits, fires the enter reaction, raises cleanliness every half second until it
 * reaches 100, then fires the exit reaction. Disabling the object stops the sequence wherever it
 * is.
 */
using UnityEngine;
using System.Collections;

public class StateTrigger : MonoBehaviour {
    public PLayerReactionCollection playreactioncollection;
    public PLayerReactionCollection playreactioncollectionExit;
    public float deleytime;
    /// <summary>
    /// A single cached wait object is reused for every half-second step.
    /// </summary>
    WaitForSeconds waitsecond = new WaitForSeconds(0.5f);
    // Use this for initialization
    void Start () {
    }
    void OnEnable() {
        if (UIGuide.instance)
        {
            StartCoroutine(WaitToStartGuide(deleytime));
        }
        else
        {
            // Above 55 nothing runs, so no reaction fires at all.
            if (PLayerStateManager.instance.PlayerValueClean <= 55f)
            {
                StartCoroutine(StartTrigger(deleytime));
            }
        }
            
    }
    void OnDisable() {
        // Disabling mid-wash stops the increments, and the exit reaction never fires.
        StopAllCoroutines();
    }
    IEnumerator WaitToStartGuide(float _time) {
        yield return new WaitForSeconds(_time);
        UIGuide.instance.BathroomStep1();
        if(playreactioncollection)
         playreactioncollection.React();
        if (playreactioncollectionExit)
            playreactioncollectionExit.React();
    }
    IEnumerator StartTrigger(float _time)
    {
        yield return new WaitForSeconds(_time);
        if (BathRoomUIControl.instance)
        {
            BathRoomUIControl.instance.BackToMainCameraposition(false);
        }
        if (playreactioncollection)
            playreactioncollection.React();
        yield return waitsecond;
        // Ends only when PlayerValueClean reads at least 100 after a step, so the exit reaction
        // depends on that value reaching 100.
        while (true) {
            yield return waitsecond;
            PLayerStateManager.instance.ChangeValueClean(5f, true);
            if (PLayerStateManager.instance.PlayerValueClean >= 100)
            {
                break;
            }
        }
        yield return waitsecond;
        if (playreactioncollectionExit)
            playreactioncollectionExit.React();
    }
}
