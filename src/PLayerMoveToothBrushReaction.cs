/*
 * While the toothbrush is moved, drives the brushing blend parameters from how far it has moved
 * from its start position. Every 0.2 seconds it adds 2 to the clean value and plays a sound.
 */
using UnityEngine;

public class PLayerMoveToothBrushReaction : PlayerReaction {

    public Transform toothbrush;
    public Animator playertoothbrush;
    public TouchMoveZoneTrigger movezone;
    private Vector3 start_position;
    private float time_add = 0;
    //监听玩家清洁事件
    public AudioClip _clip;
    protected override void SpecificInit()
    {
        base.SpecificInit();
        // Captured once in Init, so offsets are measured from where the brush was at that time.
        start_position = toothbrush.position;
    }

    protected override void ImmediateReaction(MonoBehaviour monoBehaviour)
    {
        if (playertoothbrush)
        {
            // Offsets are scaled by 20 over the move zone's extent; with boundaryMin.y 0 and
            // boundaryMax.y 1, moving 0.05 along z gives BlendX −1.
            playertoothbrush.SetFloat("BlendX", (toothbrush.position.z - start_position.z) * 20 / (movezone.boundaryMin.y - movezone.boundaryMax.y));
            playertoothbrush.SetFloat("BlendY", (toothbrush.position.y - start_position.y) * 20 / (movezone.boundaryMax.x - movezone.boundaryMin.x));
        }

        time_add+=Time.deltaTime;
        if (time_add >= 0.2f)
        {
            time_add = 0;
            if (PLayerStateManager.instance)
            {
                PLayerStateManager.instance.ChangeValueClean(2);
            }
            if (audiosource)
            {
                audiosource.PlayOneShot(_clip);
            }
        }
    }
}
