/*
 * A food slot that spawns a random prefab from foodlist as its child at local (0, 0, 0.11). It
 * wires the child's click and touch triggers to this slot's reaction collections, move target and
 * move flag. StartWaitEatFood blocks eating from this slot for three seconds, and ClickFoodTrigger
 * checks this on every slot before allowing a bite.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ProductFood : MonoBehaviour {
    public List<GameObject> foodlist;
    public PLayerReactionCollection clickreactioncollection;//抓取到老鼠嘴里
    public PLayerReactionCollection touchreactioncollection;//拿食物给主播
    private Vector3 ItemPos = new Vector3(0, 0, 0.11f);
    public Transform move_target;
    public bool IsCanMove = false;

    public bool Is_Can_Eat_Food = true;

    public void Start()
    {     
        Is_Can_Eat_Food = true;
        ProductFoodNow();
    }

    public void ProductFoodNow()
    {
        GameObject item = Instantiate(foodlist[Random.Range(0, foodlist.Count)]);
        item.transform.parent = transform;
        item.transform.localPosition = ItemPos;
        // The prefab must carry both ClickFoodTrigger and TouchMoveFoodTrigger, as each is fetched
        // and used directly.
        item.GetComponent<ClickFoodTrigger>().playreactioncollection = clickreactioncollection;
        item.GetComponent<ClickFoodTrigger>().move_target = move_target;
        item.GetComponent<ClickFoodTrigger>().ClickIsMove = IsCanMove;
        item.GetComponent<TouchMoveFoodTrigger>().playmoveendreactioncollection = touchreactioncollection;
    }

    public void StartWaitEatFood()
    {
        StartCoroutine(WaitEatFood());
    }

    IEnumerator WaitEatFood()
    {
        // Cleared at once, so any click in the next three seconds finds this slot busy.
        Is_Can_Eat_Food = false;
        yield return new WaitForSeconds(3);
        Is_Can_Eat_Food = true;
    }
}
