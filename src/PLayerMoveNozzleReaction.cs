/*
 * While the nozzle is moved, keeps the water visible. Every 0.2 seconds of accumulated frame time,
 * it removes one foam bubble near the nozzle through FoamFactory and plays a sound.
 */
using UnityEngine;

public class PLayerMoveNozzleReaction : PlayerReaction {

    public FoamFactory foamfactory;
    public Transform nozzle;
    public GameObject water;
    public AudioClip _clip;
    private float time_add = 0;
    //监听玩家移动事件

    protected override void SpecificInit()
    {
        base.SpecificInit();
    }

    protected override void ImmediateReaction(MonoBehaviour monoBehaviour)
    {
        water.SetActive(true);
        // time_add lives on the asset, so it carries over between calls and is shared by
        // everything using that asset.
        time_add += Time.deltaTime;
        if (time_add >= 0.2f)
        {
            time_add = 0;
            foamfactory.DestoryFoam(nozzle.position);
            if (audiosource)
            {
                audiosource.PlayOneShot(_clip);
            }
        }
    }
}
