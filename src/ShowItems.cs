/*
 * Lets the user pick a category path and browse its prefabs six at a time at the spawnTransform
 * slots. LoadItems swaps the select panel for the browse buttons, loads all GameObjects under the
 * path and spawns the first page. The paging methods destroy the six instances and refill them
 * starting after itemIndex, the last shown index. BackToSelect destroys the instances, drops the
 * loaded assets and restores the select panel. Each navigation first stops UICognizeInfo's speech
 * when its single panel is active.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShowItems : MonoBehaviour
{
    [HideInInspector]
    public UnityEngine.Object[] Items;

    internal int itemIndex;
    public Transform[] spawnTransform;
    [HideInInspector]
    public GameObject[] CurrentItems = new GameObject[6];

    public GameObject ItemSelectPanel;
    public GameObject SelectButtonPanel;

    public GameObject BackButton;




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
            // With 10 items and itemIndex 5, the next page is 6, 7, 8, 9, 0, 1.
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
        // slot. From index 5 with 10 items it shows 4–9.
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





    public void LoadItems(string path)
    {

        // Hides the category panel and shows the back and paging buttons before loading.
        ItemSelectPanel.SetActive(false);
        BackButton.SetActive(true);
        SelectButtonPanel.SetActive(true);

        // Dropping the old array before UnloadUnusedAssets lets the previous category's prefabs be
        // freed.
        Items = null;
        Resources.UnloadUnusedAssets();
        Items = Resources.LoadAll(path, typeof(GameObject));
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
            // With fewer than six items only the first slots fill. itemIndex ends on the last item
            // shown.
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

        // After this Items is null, so paging needs another LoadItems call.
        Items = null;
        Resources.UnloadUnusedAssets();


        SelectButtonPanel.SetActive(false);
        BackButton.SetActive(false);
        ItemSelectPanel.SetActive(true);
    }

    public void GotToSmallGames()
    {
        // Loads by name, so SmallGamesScene must be in the build settings.
        SceneManager.LoadScene("SmallGamesScene");
    }

    public void BackToPrevious()
    {
        if (UICognizeInfo.Instance().UISinglePanel.activeSelf)
        {
            UICognizeInfo.Instance().StopSpeak();
        }
        // Falls back to PlayerPrefsKey.previousSceneName when nothing is saved. The scene name is
        // passed to ShowInterstitialAds, and this method loads no scene itself.
        string previousSceneName = PlayerPrefs.GetString("PreviousScene", PlayerPrefsKey.previousSceneName);
        MobileAdsManager.main.ShowInterstitialAds(previousSceneName);
    }
}
