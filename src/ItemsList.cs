/*
 * Replaces Items with every GameObject loaded from the given Resources path, after unloading
 * assets that are no longer referenced.
 */
using UnityEngine;

public class ItemsList : MonoBehaviour
{

    [HideInInspector]
	public GameObject[] Items;
	

    public void LoadItems(string path){
		Items=null;
		Resources.UnloadUnusedAssets();
        Items= Resources.LoadAll(path,typeof(GameObject)) as GameObject[];

	}
}
