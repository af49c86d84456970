/*
 * Base for reaction assets. Init builds the cached delay, finds an AudioSource if none is set and
 * runs the subclass setup. React then waits that delay in a coroutine on the caller and calls
 * ImmediateReaction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class PlayerReaction : ScriptableObject {

    public float delay;
    public AudioSource audiosource;
    protected WaitForSeconds wait;
    public void Init()
    {
        // Init must run before React, since React waits on this object.
        wait = new WaitForSeconds(delay);

        if (!audiosource)
        {
            audiosource = FindObjectOfType<AudioSource>();
        }

        SpecificInit();
    }

    protected virtual void SpecificInit() { }

    public void React(MonoBehaviour monoBehaviour)
    {
        monoBehaviour.StartCoroutine(ReactCoroutine(monoBehaviour));
    }

    IEnumerator ReactCoroutine(MonoBehaviour monoBehaviour)
    {
        yield return wait;
        ImmediateReaction(monoBehaviour);
    }

    protected abstract void ImmediateReaction(MonoBehaviour monoBehaviour);
}
