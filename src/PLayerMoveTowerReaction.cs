/*
 * While the player drags, every 0.2 seconds casts a ray from the mouse up to 50 units against the
 * AniPlayer layer only. On a hit, it spawns foam at the hit point, attached to the hit object, and
 * plays a sound.
 */
using UnityEngine;

public class PLayerMoveTowerReaction : PlayerReaction {

    public FoamFactory foamfactory;
    public AudioClip _clip;
    private float time_add = 0;
    //监听玩家移动事件

    protected override void SpecificInit()
    {
        base.SpecificInit();
    }

    protected override void ImmediateReaction(MonoBehaviour monoBehaviour)
    {
        time_add += Time.deltaTime;
        if (time_add >= 0.2f)
        {
            time_add = 0;
            // NameToLayer gives the layer index, and shifting 1 by it builds a mask with just that
            // layer.
            LayerMask mask = 1 << LayerMask.NameToLayer("AniPlayer");
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 50, mask.value))
            {
                // Parenting to the hit transform makes the bubble follow that object.
                foamfactory.ProductFoam(hit.collider.transform, hit.point);
                if (audiosource)
                {
                    audiosource.PlayOneShot(_clip);
                }
            }
        }
    }
}
