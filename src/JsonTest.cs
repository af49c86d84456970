/*
 * Reads Command.json from the Resources folder under the data path and parses it with JsonUtility
 * into a CommanList, which ButtonClicked then prints; GameStatus and refencenes are serializable
 * shapes whose public fields JsonUtility fills by name.
 */
using UnityEngine;

using System.IO;

public class JsonTest : MonoBehaviour {

	/// <summary>
	/// Returns null when the file is absent or its text is empty, so callers must null-check; the
	/// whole text is logged before parsing.
	/// </summary>
	public static CommanList LoadJsonFromFile()
	{
		if (!File.Exists(Application.dataPath + "/Resources/Command.json"))
			return null;

		StreamReader sr = new StreamReader(Application.dataPath + "/Resources/Command.json");
		if (sr == null)
			return null;

		string jsonStr = sr.ReadToEnd();
		sr.Close();
		Debug.Log("json = " + jsonStr);
		if (jsonStr.Length > 0)
		{
			return JsonUtility.FromJson<CommanList>(jsonStr);
		}
		else
		{
			return null;
		}
		
	}

	public void ButtonClicked()
	{

		CommanList commanlist= LoadJsonFromFile();
		if (commanlist != null)
			commanlist.PrintText();

	}	
}
[System.Serializable]
public class GameStatus
{
	public  string gameName;
	public  string version;
	public  bool isStereo;
	public  bool isUseHardWare;
	public	refencenes[] statusList;


	public void GameStatusPrint()
	{

		Debug.Log("gameName = " + gameName);
		Debug.Log("version = " + version);
		Debug.Log("isStereo = " + isStereo);
		Debug.Log("isUseHardWare = " + isUseHardWare);
		foreach (refencenes r in statusList)
		{
			Debug.Log("==========r.name =  " + r.name + "      r.id = " + r.id);
		}
	}

}
[System.Serializable]
public class refencenes 
{
	public string  name;
	public int 	id;
}
