/*
 * Loads one car prefab per Vehicle_List member from Resources/Cars in Awake and exposes them
 * through a lazily found singleton.
 */
using System;
using UnityEngine;

public class VehicleList : MonoBehaviour {

    #region Object Creation

    private static VehicleList _Instance;

    #endregion

    #region Car Selection

    /// <summary>
    /// 22 members, implicitly numbered 0 to 21. Their order sets the playerCars order, and each
    /// name must match a prefab under Cars.
    /// </summary>
    internal enum Vehicle_List
    {
        Car_1A,
        Car_2A,
        Car_2B,
        Car_2C,
        Car_3A,
        Car_4A,
        Car_4B,
        Car_4C,
        Car_5A,
        Car_6A,
        Car_6C,
        Car_7A,
        Car_8A,
        Car_8C,
        Car_9A,
        Car_10A,
        Car_10B,
        Car_11A,
        Car_12A,
        Car_13A,
        Car_13B,
        Car_15A
    }
    internal GameObject[] playerCars;
    internal Vehicle_List _vehicleList;
    #endregion

    #region  Instance Of Object
    public static VehicleList Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<VehicleList>();
            }
            return _Instance;
        }
    }
    #endregion


    void Awake()
    {


        // with Awake  the list in initlized before the showroom class
        playerCars = new GameObject[Enum.GetValues(typeof(Vehicle_List)).Length];
        for (int i = 0; i < playerCars.Length; i++)
        {
            // Enum.GetName maps index i to its member name, so 0 becomes Car_1A and loads
            // Cars/Car_1A. A missing prefab leaves a null slot.
            playerCars[i] = Resources.Load("Cars/" + Enum.GetName(typeof(Vehicle_List), i), typeof(GameObject)) as GameObject;
        }
    }
}
