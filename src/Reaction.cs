using UnityEngine;

/// <summary>
/// Init must run before React. Unlike PlayerReaction there is no delay: React runs
/// ImmediateReaction at once.
/// </summary>
public abstract class Reaction : ScriptableObject {

    public void Init()
    {
        SpecificInit();
    }

    protected virtual void SpecificInit() { }

    public void React(MonoBehaviour monoBehaviour)
    {
        ImmediateReaction();
    }

    protected abstract void ImmediateReaction();
}
