/*
 * Runs a zoo screen where tapping an animal flies the camera to a preset viewpoint. The player can
 * then capture a centred cutout of the screen and save or share it. IsMove gates input:
 * ClickAnimalBegin disables the animal's AI, and ClickAnimalEnd tweens the camera for two seconds
 * and opens the screenshot panel. Closing either panel tweens the camera back and re-enables the
 * AI in SetMoveEnd. CaptureCutout keeps a texture, PNG bytes and a path that SaveScreenShot and
 * ShareTexture use later.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.SceneManagement;
using System.IO;
public class ZooAnimalController : MonoBehaviour {
	public GameObject ScreenShotPanel;
	public GameObject PhotoPanel;
	public UITexture TextureShot;
	public GameObject MenuPanel;
	public UILabel CoinLabel;
	public GameObject[] AnimalList;
    public Transform CameraMove;
    public Transform CameraDefault;

	//截图相关参数
	public enum FileType {
		PNG,
		JPG
	}

	public string customName = string.Empty;
	public string customDirectory = string.Empty;
	public FileType fileType;
	public bool applicationPath = true;
	public bool includeCamName = true;
	public bool includeDate = true;
	public Vector2 cutoutPosition; 
	public Vector2 cutoutSize;
	public Camera CurrentCamera;

    private bool IsMove = false;
    private AnimalAIControl AIControl;

	private byte[] tempBytes;
	private string tempPath;
	private Texture2D tempTexture; 




	// Use this for initialization
	void Start () {
		// An animal is shown if PlayerPrefs holds 1 under "AnimalHasShown" plus its index, e.g.
		// "AnimalHasShown2" for AnimalList[2]; the others keep their scene state.
		for(int i=0;i<AnimalList.Length;i++)
		{	
			string key = "AnimalHasShown" + i.ToString();
			if(PlayerPrefs.GetInt(key, 0) == 1)
			{
				AnimalList[i].SetActive(true);
			}
		}

        IsMove = false;
        CoinLabel.text = PlayerPrefsKey.GetGameCoins().ToString();
	}
    /// <summary>
    /// Stores AIControl for SetMoveEnd to re-enable later, and is ignored while the camera is
    /// moving.
    /// </summary>
    public void ClickAnimalBegin(GameObject Animal){
        if(IsMove){
            return ;
        }
        AIControl = Animal.GetComponent<AnimalAIControl>();
       
        AIControl.enabled = false; 
    }
	public void ClickAnimalEnd (GameObject CameraSet) {

        if(IsMove){
            return ;
        }
        IsMove = true;
        CameraMove.DOMove(CameraSet.transform.position,2f);
        // Only the rotation tween has OnComplete; both tweens run for 2 seconds, so the panel
        // opens when the camera arrives.
        CameraMove.DORotateQuaternion(CameraSet.transform.rotation,2f).OnComplete(ShowScreenShotPanel);
    }  

    private void ShowScreenShotPanel(){
        MenuPanel.SetActive(false);
        ScreenShotPanel.SetActive(true);
    }

    public void CloseScreenShot()
    {
        MenuPanel.SetActive(true);
        ScreenShotPanel.SetActive(false);
        CameraMove.DOMove(CameraDefault.position,2f);
        CameraMove.DORotateQuaternion(CameraDefault.rotation,2f).OnComplete(SetMoveEnd);
    }
	/// <summary>
	/// Destroys the captured texture and clears the stored bytes before returning the camera and
	/// menu.
	/// </summary>
	public void ClosePhoto(){
		Destroy (tempTexture);
		tempTexture = null;
		tempBytes = null;
		MenuPanel.SetActive (true);
		PhotoPanel.SetActive (false);
        CameraMove.DOMove(CameraDefault.position,2f);
        CameraMove.DORotateQuaternion(CameraDefault.rotation,2f).OnComplete(SetMoveEnd);
	}

    private void SetMoveEnd(){
        if(AIControl){
            AIControl.enabled = true; 
        }
        IsMove = false;
    }

	#region TakeScreenShot
	public void TakeScreenShot(){
		StartCoroutine(CaptureCutout());
    }
	
	public IEnumerator CaptureCutout(){
		
		// ReadPixels reads the frame buffer, so it has to wait until the frame has finished
		// rendering.
		yield return new WaitForEndOfFrame();
		
		string directoryName = checkSaveDirectory();
		string fileName = directoryName + getFileName(0);
		
		// Take screenshot  
		cutoutEmptyCheck();
		// clampCutoutBox replaces any size cutoutEmptyCheck chose: the box is centred, 82.5% of
		// the screen width and 37.5% of its height.
		clampCutoutBox();
		
		// get starting position of hte cut out box
		int startX = (int) (cutoutPosition.x - (cutoutSize.x / 2));
		// Example on a 1080x1920 screen: the centre is (540,960) and the size is (891,720). startX
		// = 540 - 445.5 = 94.5, cast to 94; startY = 1920 - 960 - 360 = 600.
		int startY = (int) (Screen.height - cutoutPosition.y - (cutoutSize.y / 2));
		
		// identify width and height of the cut out box
		int width = (int) cutoutSize.x;
		int height = (int) cutoutSize.y;
		
		// Create Image 
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(startX, startY, width, height), 0, 0);
		tex.Apply();

		TextureShot.mainTexture = tex;
		tempTexture = tex;
		tempBytes = tex.EncodeToPNG();
		tempPath = fileName;

		ScreenShotPanel.SetActive(false);
		PhotoPanel.SetActive (true);

	}

	public void SaveScreenShot(){
		Time.timeScale = 1;
		Debug.Log ("Screenshot saved to: " + tempPath);
		File.WriteAllBytes(tempPath, tempBytes); 
	}

	public void ShareTexture(){

		Time.timeScale = 1;

		UM_ShareUtility.ShareMedia ("Share to Friends","I find a cool Talking Game, the link is market://details?id=" + Application.identifier + " . Wish play with you.Come join me! " ,tempTexture);
	}

    public void BackToZoo()
    {
        SceneManager.LoadScene("SceneZoo");
    }

	#endregion

	#region Helper

	private string checkSaveDirectory()
	{	
		string directoryToSave;

		directoryToSave = ScreenShotPath.persistentDataPath;

		if (!Directory.Exists (directoryToSave)) {

			Debug.Log (" ==== "+ directoryToSave);
			Directory.CreateDirectory (directoryToSave);
		}
		return directoryToSave;
	}


	/// <summary>
	/// Joins customName, or else the folder above the data path, then "_" plus the camera name,
	/// then "_" plus a timestamp, then the extension chosen by fileType.
	/// </summary>
	public string getFileName(int camID)
	{
		// declare file name
		string fileNameToSave = string.Empty;
		
		//Check if custom name is used
		if (customName != string.Empty)
			fileNameToSave += customName;
		else {
			// grab project name from project path and use it as the file name
			string projectPath = Application.dataPath;
			// "/"[0] is the '/' character, and index Length-2 is the folder that contains the data
			// folder, e.g. Zoo for a path ending in /Zoo/Assets.
			string[] projectName = projectPath.Split ("/"[0]);
			fileNameToSave += projectName [projectName.Length - 2];
		}
		
		// include camera name
		if (includeCamName) {
			fileNameToSave += "_";
			
			if (CurrentCamera == null)
				fileNameToSave += "CameraName";
			else
				fileNameToSave += CurrentCamera.name;
		}
		
		// include date and time in file name
		if (includeDate) {		
			fileNameToSave = fileNameToSave + "_";
			
			// include date in file name
			fileNameToSave = fileNameToSave + System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");
		}
		
		// include photo file extension
		if (fileType == FileType.JPG)
			fileNameToSave += ".jpg";
		else if (fileType == FileType.PNG)
			fileNameToSave += ".png";
		return fileNameToSave;
	}
	
	/// <summary>
	/// When either side is 8 or less, the size becomes 500x500 if either screen side is under 500,
	/// and the full screen size otherwise.
	/// </summary>
	private void cutoutEmptyCheck(){
		if(cutoutSize.x <= 8 || cutoutSize.y <= 8){
			Debug.Log("[ScreenshotCreator] A size of less than 8x8 pixels for Cutout has been detected!");
			
			if(Screen.width < 500 || Screen.height < 500){
				Debug.Log("[ScreenshotCreator] Reset to 500x500 pixels!");
				cutoutSize = new Vector2(500,500);
			}
			else{
				Debug.Log("[ScreenshotCreator] Reset to " + Screen.width + "x" + Screen.height + " pixels!");
				cutoutSize = new Vector2(Screen.width,Screen.height);
			}
		}
	}
	private GUIStyle cutoutBoxStyle;
	/// <summary>
	/// Builds a 16x16 texture with a one-pixel white border and white at 0.1 alpha inside, and uses
	/// it as the box style's background.
	/// </summary>
	private void initCutoutBoxStyle(){
		cutoutBoxStyle = new GUIStyle (GUI.skin.box);
		int imageSize = 16;
		Color[] textureColor = new Color[imageSize*imageSize];
		
		for(int i=0;i<imageSize;i++){
			for(int j=0;j<imageSize;j++){
				if(i == 0 || i == imageSize-1 || j == 0 || j == imageSize-1){
					textureColor[(i*imageSize)+j] = Color.white;
				}
				else{
					textureColor[(i*imageSize)+j] = new Color(1,1,1,0.1f);
				}
			}
		}
		
		Texture2D newTexture = new Texture2D (imageSize, imageSize); 
		newTexture.SetPixels (textureColor);
		newTexture.Apply ();
		
		cutoutBoxStyle.normal.background = newTexture;
	}
	
	private void clampCutoutBox(){
		cutoutPosition.x = Screen.width / 2f;
		cutoutPosition.y = Screen.height / 2f;
		
		cutoutSize.x = (Screen.width) * (0.825f);
		cutoutSize.y = (Screen.height) * (0.375f);
	}
	
	#endregion


	



}
