/*
 * Hides the water object when the nozzle move ends, undoing what PLayerMoveNozzleReaction shows.
 */
using UnityEngine;

public class PLayerMoveEndNozzleReaction : PlayerReaction {

    public GameObject water;
    
    //监听玩家移动事件

    protected override void SpecificInit()
    {
        base.SpecificInit();
    }

    protected override void ImmediateReaction(MonoBehaviour monoBehaviour)
    {
        water.SetActive(false);
    }
}
