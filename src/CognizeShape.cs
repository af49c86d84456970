/*
 * Shows shape prefabs from the Resources folder Shapes six at a time at the spawnTransform slots
 * and pages through them with wraparound. LoadItems, run from Start, loads the prefabs, and
 * SpawnItems fills the first page. positiveCarIndex and negativeCarIndex destroy the current
 * instances and refill all six slots from itemIndex, which holds the index of the last shape
 * shown. Each paging or back action first stops UICognizeInfo's speech when its single panel is
 * active.
 */
using System;
using UnityEngine;

public class CognizeShape : MonoBehaviour
{
    [HideInInspector]
    public UnityEngine.Object[] Items;

    internal int itemIndex;
    public Transform[] spawnTransform;
    [HideInInspector]
    public GameObject[] CurrentItems = new GameObject[6];

    void Start()
    {
        LoadItems();
    }

    public void positiveCarIndex()
    {

        if (UICognizeInfo.Instance().UISinglePanel.activeSelf)
        {
            UICognizeInfo.Instance().StopSpeak();
        }
        for (int i = 0; i < CurrentItems.Length; i++)
        {
            if (CurrentItems[i])
            {
                Destroy(CurrentItems[i]);
            }
        }

        for (int i = 0; i < 6; i++)
        {
            if (itemIndex < Items.Length - 1)
            {
                // Advances one index per slot and wraps to 0: with 8 shapes and itemIndex 5, the
                // next page is 6, 7, 0, 1, 2, 3. Fewer than six shapes repeat across slots.
                itemIndex++;
            }
            else
            {
                itemIndex = 0;
            }
            CurrentItems[i] = Instantiate(Items[itemIndex], spawnTransform[i].position, spawnTransform[i].rotation) as GameObject;
        }
    }



    public void negativeCarIndex()
    {
        if (UICognizeInfo.Instance().UISinglePanel.activeSelf)
        {
            UICognizeInfo.Instance().StopSpeak();
        }
        for (int i = 0; i < CurrentItems.Length; i++)
        {
            if (CurrentItems[i])
            {
                Destroy(CurrentItems[i]);
            }
        }

        // Steps back a page with wraparound: twelve back from the last shown, then one index per
        // slot. From index 5 with 8 shapes it shows 2, 3, 4, 5, 6, 7.
        itemIndex = ((itemIndex - 12) % Items.Length + Items.Length) % Items.Length;
        for (int i = 0; i < 6; i++)
        {
            if (itemIndex < Items.Length - 1)
            {
                itemIndex++;
            }
            else
            {
                itemIndex = 0;
            }
            CurrentItems[i] = Instantiate(Items[itemIndex], spawnTransform[i].position, spawnTransform[i].rotation) as GameObject;
        }
    }





    public void LoadItems()
    {
       
        // Releasing the old array first lets UnloadUnusedAssets free prefabs that are no longer
        // referenced.
        Items = null;
        Resources.UnloadUnusedAssets();
        Items = Resources.LoadAll("Shapes", typeof(GameObject));
        SpawnItems();

    }


    void SpawnItems()
    {
        for (int i = 0; i < CurrentItems.Length; i++)
        {
            if (CurrentItems[i])
            {
                Destroy(CurrentItems[i]);
            }
        }

        itemIndex = 0;
        for (int i = 0; i < 6; i++)
        {
            // Stops at the shape count, so three shapes fill slots 0 to 2 and leave itemIndex at
            // 2.
            if (i >= Items.Length)
            {
                break;
            }
            itemIndex = i;
            CurrentItems[i] = Instantiate(Items[itemIndex], spawnTransform[i].position, spawnTransform[i].rotation) as GameObject;
        }

    }

    public void BackToSelect()
    {
        if (UICognizeInfo.Instance().UISinglePanel.activeSelf)
        {
            UICognizeInfo.Instance().StopSpeak();
        }
        for (int i = 0; i < CurrentItems.Length; i++)
        {
            if (CurrentItems[i])
            {
                Destroy(CurrentItems[i]);
            }
        }

        // Items is left null, so LoadItems must run before paging again.
        Items = null;
        Resources.UnloadUnusedAssets();


        
    }

}
