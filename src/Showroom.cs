/*
 * Shows one vehicle prefab at spawnTransform and cycles through the list built by VehicleList,
 * wrapping at both ends. Start takes VehicleList's array, which its Awake fills before any Start
 * runs, and spawns entry 0. Each change destroys the current instance and spawns the one at
 * carIndex.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Showroom : MonoBehaviour
{

    #region Object Creation

    private static Showroom _Instance;

    #endregion

    #region Car Change Variables
    internal GameObject[] playerCars;
    internal int carIndex;
    public Transform spawnTransform;
    #endregion
    #region GameObjects
    GameObject currentCar;
    #endregion

    #region  Instance Of Object
    /// <summary>
    /// Lazy lookup: the first access searches the scene and caches the result, which is null if no
    /// Showroom exists.
    /// </summary>
    public static Showroom Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<Showroom>();
            }
            return _Instance;
        }
    }
    #endregion

	void Start ()
	{
        //Car Changer Logic
        playerCars = new GameObject[VehicleList.Instance.playerCars.Length];
        // Shares VehicleList's array rather than copying it, so the order matches the Vehicle_List
        // enum.
        playerCars = VehicleList.Instance.playerCars;
       
        currentCar = Instantiate(playerCars[0], spawnTransform.position, spawnTransform.rotation);
        carIndex = 0;

	}

	public void SpawnCar()
    {

        if (currentCar)
        {
            Destroy(currentCar);
        }
        currentCar = Instantiate(playerCars[carIndex], spawnTransform.position, spawnTransform.rotation);
    }

    public void positiveCarIndex()
    {
        if (UICognizeInfo.Instance().UISinglePanel.activeSelf)
        {
            UICognizeInfo.Instance().StopSpeak();
        }
        // With 22 cars, index 21 wraps to 0; negativeCarIndex wraps 0 to 21.
        if (carIndex < playerCars.Length - 1)
        {
            carIndex++;
        }
        else
        {
            carIndex = 0;
        }
        SpawnCar();
    }

    public void negativeCarIndex()
    {
        if (UICognizeInfo.Instance().UISinglePanel.activeSelf)
        {
            UICognizeInfo.Instance().StopSpeak();
        }
        if (carIndex > 0)
        {
            carIndex--;
        }
        else
        {
            carIndex = playerCars.Length - 1;
        }
        SpawnCar();
    }

    /// <summary>
    /// Stops speech, then loads the saved scene directly.
    /// </summary>
    public void GoToLivingRoom()
    {
        if (UICognizeInfo.Instance().UISinglePanel.activeSelf)
        {
            UICognizeInfo.Instance().StopSpeak();
        }
        // Returns to whichever scene name was saved under this key, or to the living room.
        String previousScene = PlayerPrefs.GetString("PreviousScene", PlayerPrefsKey.previousSceneName);
        SceneManager.LoadScene(previousScene);
    }

}
