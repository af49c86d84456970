/*
 * Holds serializable word data and a manager that, in word-study mode, shows one word at a time.
 * For each word it spawns pooled letter objects and loads the matching model from Resources, and
 * it speaks words through a TextToSpeech component. On Start it finds or loads the player, hooks
 * ReadWord to StudyEnglishPlayer.StartReadWord so the word is spoken when the player starts
 * moving, and shows the first word. Speed changes set the speech rate, the player's speed and
 * look, and which of three speed markers is active.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using PathologicalGames;
using UnityEngine;

[Serializable]
public class EnglishWord
{
	public string              firstChar;
	public List<WordData>      word;

	public EnglishWord()
	{
	}
}

[Serializable]
public class WordData
{
	public string			name;
	public GameObject		obj;

	public WordData()
	{
	}
}

public class EnglishStudyManager : MonoBehaviour
{
	[Header("Letter")]
	public Dictionary<string, bool> numberStudyed = new Dictionary<string, bool>();


	private GameObject player;
	private StudyEnglishPlayer studyEnglish;
	private string playerPath;

	[Header("TTS")]
	public TextToSpeech tts;
	public DialogueSpeechToText stt;

	[Header("Word")]
	public string[] wordsName;
	public bool isStudyWord;
	public string wordPlayerPath = "Player_Word";
	public ReadSpeed wordReadSpeed;
	public GameObject[] speedSelect;

	private SpawnPool letterPool;

	private bool isRead = false;

	[Header("Dialogue")]
	public EnglishDialogue englishdialogue;

	void Awake()
	{
	}

	void Start()
	{
		if (isStudyWord)
		{
			letterPool = PoolManager.Pools["Letter"];
			player = GameObject.FindGameObjectWithTag("Player");
			playerPath = wordPlayerPath;
			// A player prefab is loaded only when no object tagged Player is already in the scene.
			if (player == null)
				LoadPlayer();
			studyEnglish = player.GetComponent<StudyEnglishPlayer>();
			// The handler is on a static event, so OnDestroy removes it under the same isStudyWord
			// condition.
			StudyEnglishPlayer.StartReadWord += ReadWord;
			ShowNextWord();
		}
	}

	void OnDestroy()
	{
		if (isStudyWord)
		{
			StudyEnglishPlayer.StartReadWord -= ReadWord;
		}
	}

	public void SpeakOut(string str)
	{
		SpeakOut(str, "test-utteranceId");
	}

	public void SpeakOut(string str, string id)
	{
		// If no TextToSpeech was assigned, the first one found in the scene is kept; if there is
		// none, nothing is spoken.
		if (!tts)
		{
			tts = FindObjectOfType<TextToSpeech>();
		}
		if (tts)
		{
			Debug.Log("EnglishStudyManager        SpeakOut        " + str);
			EnglishDialogue.isPlayerSpeaking = false;


			tts.SpeakOutNormal(str, id);
		}
	}
	
	public void Texttospeech(string str)
	{
		SpeakOut(str, "PlayerReSpeak");
	}
	
	// Letter
	private int wordTag = 0;
	private GameObject wordobj;
	private Transform wordParent;

	#region StudyWord
	public void ShowNextWord()
	{
		// Nothing changes while the player is mid-run (state 1).
		if (!studyEnglish.isCanNextWord())
			return;
		studyEnglish.ResetPlayer();
		// Each new word restarts at slow speed; ChangePlayerSpeed also resets the player and marks
		// slow as selected.
		ChangePlayerSpeed("slow");
		// Wraps the index so the list repeats: with 3 words, the fourth call shows wordsName[0]
		// again.
		if (wordTag >= wordsName.Length)
		{
			wordTag = 0;
		}
		// Clears the previous word's letters, hides its row and destroys its model before building
		// the next word.
		if (wordobj != null)
		{
			letterPool.DespawnAll();
			if (wordParent)
				wordParent.gameObject.SetActive(false);
			Destroy(wordobj);
		}
		string name = wordsName[wordTag];
		if (name != null)
		{
			Debug.Log("wordsName = " + name);
			char[] charArray = name.ToCharArray();
			// Letter rows are child objects named by letter count, so a five-letter word goes
			// under child "5". If there is no such child, no letters are spawned but the model
			// still loads.
			wordParent = transform.Find(charArray.Length.ToString());
			Debug.Log("parent = " + name);
			if (wordParent)
			{
				for (int i = 0; i < charArray.Length; i++)
				{
					// Each character maps to a pool prefab named Text_ plus its upper-case form,
					// so 'c' spawns Text_C.
					var spawned = letterPool.Spawn("Text_" + charArray[i].ToString().ToUpper());
					spawned.transform.parent = wordParent;
					spawned.transform.position = wordParent.position;
					spawned.transform.localEulerAngles = Vector3.up * 180f;
				}
				wordParent.gameObject.SetActive(true);
				// UIGrid lays out the spawned letters after the row is active.
				wordParent.GetComponent<UIGrid>().Reposition();
			}
			GameObject obj = Resources.Load("WordObj/" + name) as GameObject;
			wordobj = Instantiate(obj);
		}
		// wordTag now points past the word just shown, which is why ReadWord reads wordTag - 1.
		wordTag++;
	}

	private void ReadWord()
	{
		Debug.Log("ReadWord: " + wordsName[wordTag - 1]);
		if (tts)
		{
			tts.SpeakOutNormal(wordsName[wordTag - 1], "test-utteranceId");
		}
	}

	private void LoadPlayer()
	{
		// Picks the player prefab from a substring of the product name. The first match in this
		// order wins, and any other name gets PlayerLabrador.
		string productName = Application.productName;
		string url = null;
		if (productName.Contains("Basset"))
		{
			url = playerPath + "/PlayerBasset";
		}
		else if (productName.Contains("Bear"))
		{
			url = playerPath + "/PlayerBear";
		}
		else if (productName.Contains("Cat"))
		{
			url = playerPath + "/PlayerCat";
		}
		else if (productName.Contains("Chihuahua"))
		{
			url = playerPath + "/PlayerChihuahua";
		}
		else if (productName.Contains("Dalmatian"))
		{
			url = playerPath + "/PlayerDalmation";
		}
		else if (productName.Contains("Giraffe"))
		{
			url = playerPath + "/PlayerGiraffe";
		}
		else if (productName.Contains("Labrador"))
		{
			url = playerPath + "/PlayerLabrador";
		}
		else if (productName.Contains("Lion"))
		{
			url = playerPath + "/PlayerLion";
		}
		else if (productName.Contains("Poodle"))
		{
			url = playerPath + "/PlayerPoodle";
		}
		else if (productName.Contains("Seal"))
		{
			url = playerPath + "/PlayerSeal";
		}
		else
		{
			url = playerPath + "/PlayerLabrador";
		}

		GameObject obj = Resources.Load(url) as GameObject;
		player = Instantiate(obj);
	}

	public void OnPlayerSpeedChange(UISlider slider)
	{
		studyEnglish.SetPlayerSpeed(slider.value, wordReadSpeed);
	}

	public void ChangePlayerSpeed(string str)
	{
		if (!studyEnglish.isCanNextWord())
			return;
		studyEnglish.ResetPlayer();
		// Each level pairs a speech rate with a player speed: slow is 0.1 and 0.33, middle 0.5 and
		// 0.5, fast 1 and 0.7. SetPlayerSpeed multiplies the player value by 10.
		if (str.Contains("slow"))
		{
			Debug.Log("---------slow---------");
			wordReadSpeed = ReadSpeed.slow;
			tts.OnSpeechRateSliderChange(0.1f);
			studyEnglish.SetPlayerSpeed(0.33f, wordReadSpeed, isRead);
			SetSelectState(0);
		}
		else if (str.Contains("middle"))
		{
			Debug.Log("---------middle---------");
			wordReadSpeed = ReadSpeed.middle;
			tts.OnSpeechRateSliderChange(0.5f);
			studyEnglish.SetPlayerSpeed(0.5f, wordReadSpeed, isRead);
			SetSelectState(1);
		}
		else if (str.Contains("fast"))
		{
			Debug.Log("---------fast---------");
			wordReadSpeed = ReadSpeed.fast;
			tts.OnSpeechRateSliderChange(1f);
			studyEnglish.SetPlayerSpeed(0.7f, wordReadSpeed, isRead);
			SetSelectState(2);
		}
		// isRead is false only on the first call, so the first setup from Start leaves the player
		// still. Every later call makes the player start running one second later.
		isRead = true;
	}

	public void AutoChangeSpeed()
	{
		// Cycles slow, then middle, then fast, then back to slow.
		switch (wordReadSpeed)
		{
			case ReadSpeed.slow:
				ChangePlayerSpeed("middle");
				break;
			case ReadSpeed.middle:
				ChangePlayerSpeed("fast");
				break;
			case ReadSpeed.fast:
				ChangePlayerSpeed("slow");
				break;
			default:
				break;
		}
	}
	#endregion

	private void SetSelectState(int index)
	{
		// Hides all three markers before showing the chosen one; ChangePlayerSpeed passes 0, 1 or
		// 2.
		speedSelect[0].SetActive(false);
		speedSelect[1].SetActive(false);
		speedSelect[2].SetActive(false);
		speedSelect[index].SetActive(true);
	}
}
