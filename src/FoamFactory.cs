/*
 * Spawns foam bubbles on a surface and removes them, tying each removal to the clean value in
 * PLayerStateManager. ProductFoam adds a bubble unless 20 already exist or one lies within 0.2
 * units, and recomputes how much cleanliness a removal restores. DestoryFoam removes the first
 * bubble whose z is within 0.2 of the point and adds that amount.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class FoamFactory : MonoBehaviour {

    //产生泡泡的泡泡资源库
    public GameObject[] foam;
    private List<GameObject> foam_list = new List<GameObject>();
    private PLayerStateManager playerstatemanager;
    private float add_cleanstate_value;
    //泡泡初始大小
    private float start_scal = 1;
	void Start () {
        playerstatemanager = FindObjectOfType<PLayerStateManager>();
        // Every bubble grows to this first prefab's x scale, whichever prefab it came from.
        start_scal = foam[0].transform.localScale.x;
	}

    public void ProductFoam(Transform _trans, Vector3 _pos)
    {
        if (foam_list.Count >= 20)
        {
            return;
        }
        bool isCanProduct = true;
        foreach (GameObject foam in foam_list)
        {
            if (Vector3.Distance(foam.transform.position, _pos) < 0.2f)
            {
                isCanProduct = false;
            }
        }

        if (isCanProduct)
        {
            GameObject foam = Instantiate(this.foam[Random.Range(0, this.foam.Length)]);
            foam.transform.localScale = new Vector3(0, 0, 0);
            foam.transform.DOScale(start_scal, 0.3f);
            foam.SetActive(true);
            foam.transform.position = _pos;
            foam.transform.parent = _trans;

            foam_list.Add(foam);

            if (playerstatemanager)
            {
                // The missing clean points are split across the bubbles now present, e.g. 60
                // missing over 3 bubbles gives 20 per removal; the share is refreshed only when a
                // bubble is added.
                add_cleanstate_value = (100 - playerstatemanager.PlayerValueClean) / foam_list.Count;
            }
        }
    }

    public void DestoryFoam(Vector3 _pos)
    {
        foreach (GameObject foam in foam_list)
        {
            // Only z is compared, so x and y offsets do not matter.
            if (Mathf.Abs(_pos.z - foam.transform.position.z) <= 0.2f)
            {
                // Breaking right after Remove stops the loop over the changed list and removes at
                // most one bubble per call.
                foam_list.Remove(foam);
                Destroy(foam);
                if (playerstatemanager != null)
                {
                    playerstatemanager.ChangeValueClean(add_cleanstate_value);
                }
                break;
            }
        }
    }
}
