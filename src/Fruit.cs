using UnityEngine;

public class Fruit : MonoBehaviour {

	public Sprite[] sprites;

	void Start () {
		GetComponent<SpriteRenderer> ().sprite = sprites [Random.Range (0, sprites.Length)];
		// The collider radius is half the width of the sprite picked above, in the fruit's own
		// units like the radius, so every fruit size gets a matching hit circle.
		GetComponent<CircleCollider2D> ().radius = GetComponent<SpriteRenderer> ().sprite.bounds.size.x * 0.5f;
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Maps the sprite name to the colour of the combo and score pop-up text. Names outside F01–F16
	/// fall back to the short default.
	/// </summary>
	public static string GetColorHex (Sprite sp) {

		string s = "#FF0";

		switch (sp.name) 
		{
		case "F01": 
			s = "#FF7B07FF"; break;
		case "F02": 
			s = "#FFED00FF"; break;
		case "F03":
			s = "#FF7B07FF"; break;
		case "F04":
			s = "#D00002FF"; break;
		case "F05":
			s = "#D00002FF"; break;
		case "F06":
			s = "#FFED00FF"; break;
		case "F07":
			s = "#FF7B07FF"; break;
		case "F08":
			s = "#D00002FF"; break;
		case "F09":
			s = "#8A0092FF"; break;
		case "F10":
			s = "#D00002FF"; break;
		case "F11":
			s = "#AC5900FF"; break;
		case "F12":
			s = "#D00002FF"; break;
		case "F13":
			s = "#0DAE00FF"; break;
		case "F14":
			s = "#AC5900FF"; break;
		case "F15":
			s = "#FFED00FF"; break;
		case "F16":
			s = "#0DAE00FF"; break;
		default: 
			s = "#FF0"; break;
		}

		return s;
	}
}
