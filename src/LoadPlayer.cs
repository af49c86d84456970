/*
 * At startup, picks a character prefab by matching words in the application's product name and
 * spawns it as a child of this object. The names are tested in a fixed order, so the first match
 * wins. Any other product name falls back to Labrador_Game.
 */
using UnityEngine;

public class LoadPlayer : MonoBehaviour {

	// Use this for initialization
	void Start () {

        string appName = Application.productName;

        string playerName = null;
        if (appName.Contains("Basset"))
        {
            playerName = "Basset_Game";
        }
        else if (appName.Contains("Bear"))
        {
            playerName = "Bear_Game";
        }
        else if (appName.Contains("Cat"))
        {
            playerName = "Cat_Game";
        }
        else if (appName.Contains("Chihuahua"))
        {
            playerName = "Chihuahua_Game";
        }
        else if (appName.Contains("Dalmatian"))
        {
            playerName = "Dalmatian_Game";
        }
        else if (appName.Contains("Giraffe"))
        {
            playerName = "Giraffe_Game";
        }
        else if (appName.Contains("Labrador"))
        {
            playerName = "Labrador_Game";
        }
        else if (appName.Contains("Lion"))
        {
            playerName = "Lion_Game";
        }
        else if (appName.Contains("Poodle"))
        {
            playerName = "Poodle_game";
        }
        else if (appName.Contains("Seal"))
        {
            playerName = "Seal_Game";
        }
        else playerName = "Labrador_Game";

        // Resources.Load returns null when no asset of this name exists in a Resources folder. The
        // cast gives null for an asset that is not a GameObject, and Instantiate then throws.
        GameObject player = Resources.Load(playerName) as GameObject;
        GameObject character = Instantiate(player);
        character.transform.parent = this.transform;
        // This sets the world position, so the character sits at the world origin rather than at
        // this object's position. Its rotation matches the parent's.
        character.transform.position = Vector3.zero;
        character.transform.localRotation = Quaternion.identity;
	}

}
