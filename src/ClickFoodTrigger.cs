/*
 * Food item that is eaten on click only when every ProductFood slot under its grandparent is off
 * cooldown. A successful click passes its FinalIK InteractionObject to the reaction collection,
 * runs the base click and starts the cooldown on all those slots. When the item is moved instead,
 * it tweens into the mouth target, then destroys itself and tells the target's MouseZoon.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ClickFoodTrigger : ClickTrigger {

    public bool IsCanEat;
    public Transform move_target;
    public override void ClickMethod()
    {
        // Set on the first successful click, so later clicks on the same item are ignored.
        if (IsCanEat)
        {
            return;
        }

        ProductFood[] OtherFoods = transform.parent.parent.GetComponentsInChildren<ProductFood>();
        bool IsCanEatNow = true;
        for (int i = 0; i < OtherFoods.Length; i++)
        {
            if (!OtherFoods[i].Is_Can_Eat_Food)
            {
                IsCanEatNow = false;
            }
        }

        if (IsCanEatNow)
        {
            IsCanEat = true;
            // Assigned before base.ClickMethod so the reactions it starts use this food's
            // interaction object.
            playreactioncollection.interactionObj = gameObject.GetComponent<RootMotion.FinalIK.InteractionObject>();
            base.ClickMethod();
            foreach (ProductFood otherfood in OtherFoods)
            {
                otherfood.StartWaitEatFood();
            }
        }

    }

    public override void ClickMoveMethed()
    {
        base.ClickMoveMethed();
        transform.DOMove(move_target.position, 0.5f);
        // Waits 0.6 s, just past the 0.5 s tween, so the item reaches the target before it is
        // removed.
        StartCoroutine(WaitToEndMove());
    }

    IEnumerator WaitToEndMove()
    {
        yield return new WaitForSeconds(0.6f);
        // Destroy takes effect at the end of the frame, so the next line still runs.
        Destroy(gameObject);
        move_target.GetComponent<MouseZoon>().OnPickUp();
    }
}
