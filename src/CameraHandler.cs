/*
 * Drives a vehicle selection screen by turning a bus group to a stored angle for each vehicle and
 * updating the selection UI. mi_carIndex is a 1-based index into the vehicle list, and the UI
 * handler receives it minus one. NextCar and PrevCar hide the button group and set the menu state
 * to None. After a short Invoke delay, ActivateChangeGroup shows the buttons again, restores the
 * CarSelection state and pushes cost, unlock and stat bars for the current vehicle.
 */
using System;
using UnityEngine;

public class CameraHandler : MonoBehaviour
{
    /// <summary>
    /// Set by whichever instance is enabled first while no instance is registered.
    /// </summary>
    public static CameraHandler staticscript;                       //Main Script

    #region Arraies
    [Header("The transform of Vehicles")]
    public Transform[] mt_vehicleArray;                                 //To change vehicles and lock unlock vehicles
    [Header("The Positions of Camera as per Vehicles")]
    public Vector3[] mv_camPosiArray;
    public GameObject mg_btnChangeGroup;                                //To Store Change Button.
    #endregion
    int mi_carIndex;                                                    //To Store Index of current Selected vehicle.
    Transform carBaseParent;
    public bool isNextCarClick;
    public bool isPreviousCarClick;

    public GameObject shareBtn1;
    public GameObject shareBtn2;

    Quaternion carsInitRotation;

    #region Next Previous Button & ChangSpeed
    GameObject nextBtn;
    GameObject previousBtn;
    public GameObject watchVideoBtn;
    public GameObject BussesPrefab;
    public GameObject BusGroup;
    public Vector3[] cameraPos;
    public float[] camRotVal;
    float changeButtonTime = 0.3f;


    #endregion

    #region Unity Called Functions
    void OnEnable()
    {
        if (staticscript == null)
        {
            staticscript = this;
        }
    }

    void OnDisable()
    {
        // Clears the shared reference when any instance is disabled, so other scripts see null
        // afterwards.
        if (staticscript != null)
        {
            staticscript = null;
        }
    }

    void Awake()
    {
      
    }

    void Start()
    {

        // Selection starts at the first vehicle, so the previous button is hidden below.
        mi_carIndex = 1;
        Invoke("ActivateChangeGroup", 2);

        // Relies on the button group's first child being Next and its second being Previous.
        nextBtn = mg_btnChangeGroup.gameObject.transform.GetChild(0).gameObject;
        previousBtn = mg_btnChangeGroup.gameObject.transform.GetChild(1).gameObject;
        previousBtn.SetActive(false);
        iTween.RotateTo(BusGroup.gameObject, iTween.Hash("y", camRotVal[0], "time", 2));
        // Slides the video button to local x -350 once the opening two-second rotation has
        // finished.
        iTween.MoveTo(watchVideoBtn.gameObject, iTween.Hash("x", -350, "time", 1, "islocal", true, "delay", 2));
    }

    #endregion

    #region Public main Functions

    public void WatchVideoBtnClicked()
    {
        Debug.LogError("Show reward Video");
        GirlGameConfigs.mee.showAnyRewardedVideo(GTARewardType.videoRewardCoins);
    }

    public void CarBaseAnimGoDown()
    {
        // Next takes precedence if both flags are set, and the switch waits half a second.
        if (isNextCarClick)
        {
            Invoke("NextCar", 0.5f);

        }
        else if (isPreviousCarClick)
        {
            Invoke("PrevCar", 0.5f);

        }
    }

    public void CarBaseAnimGoUp()
    {
    }

    void ResetPositionOfCarAndBase()
    {
        // Starts at 1, so the first vehicle is only rotated when mi_carIndex is 1.
        for (int i = 1; i < mt_vehicleArray.Length; i++)
        {
            mt_vehicleArray[i].localRotation = Quaternion.Euler(0, -180, 0);
            if(mi_carIndex == 1)
            {
                mt_vehicleArray[mi_carIndex - 1].localRotation = Quaternion.Euler(0, -180, 0);
            }
        }
    }

    #region Change Vehicle Binding

    #region Change To Next Vehicle Function
    public void NextCar()
    {

        StaticVariables.enum_MenuState = e_MenuState.None;
        mg_btnChangeGroup.SetActive(false);
        // When mi_carIndex already equals the array length, it wraps back to 1 without rotating or
        // reshowing the buttons.
        if (mi_carIndex < mt_vehicleArray.Length)
        {
            mi_carIndex++;
            previousBtn.SetActive(true);
            
            Invoke("ActivateChangeGroup", changeButtonTime);
            // Each call retargets the same object, ending on camRotVal[mi_carIndex - 1], the angle
            // for the new vehicle.
            for (int i = 1; i < mi_carIndex; i++)
                iTween.RotateTo(BusGroup.gameObject, iTween.Hash("y", camRotVal[i], "time", 1));
            // Hides Next once the last vehicle is reached, so a further click cannot reach the
            // wrap branch through this button.
            if (mi_carIndex >= mt_vehicleArray.Length)
            {
                nextBtn.gameObject.SetActive(false);
            }
        }
        else
        {
            mi_carIndex = 1;
        }
        CheckShareButtons();
    }
    #endregion

    #region Change To Previous Vehicle Function
    public void PrevCar()
    {

        StaticVariables.enum_MenuState = e_MenuState.None;
        mg_btnChangeGroup.SetActive(false);
        mi_carIndex--;
   
        nextBtn.SetActive(true);
       
        Invoke("ActivateChangeGroup", changeButtonTime);
        for (int i = 1; i <= mi_carIndex; i++)
            iTween.RotateTo(BusGroup.gameObject, iTween.Hash("y", camRotVal[mi_carIndex - 1], "time", 1));
        // Hides Previous at the first vehicle, which keeps the index from dropping below 1.
        if (mi_carIndex <= 1)
        {
            previousBtn.SetActive(false);
        }
        CarSelectionUIHandler.staticscript.CarUnlockCheck(mi_carIndex-1);
        CheckShareButtons();
    }
    #endregion

    #region Display Button And Set Car info Fuction
    /// <summary>
    /// Called through Invoke after a vehicle change and once at Start, so the stats always describe
    /// the settled index.
    /// </summary>
    public void ActivateChangeGroup()
    {
        mg_btnChangeGroup.SetActive(true);
        StaticVariables.enum_MenuState = e_MenuState.CarSelection;
        
        CarSelectionUIHandler.staticscript.CarCost(mi_carIndex - 1);
        CarSelectionUIHandler.staticscript.CarUnlockCheck(mi_carIndex - 1);

        if (mi_carIndex == 1)
        {
            CarSelectionUIHandler.staticscript.BarInfo("SpeedBar", 0.1f );
            CarSelectionUIHandler.staticscript.BarInfo("BrakeBar", 0.125f );
            CarSelectionUIHandler.staticscript.BarInfo("HandleBar", 0.25f );
        }
        else
        {
            // Bars scale linearly with the index; for example, index 2 gives speed 0.1 × 1.25 =
            // 0.125, brake 0.125 × 1.35 = 0.16875 and handling 0.15 × 1.45 = 0.2175.
            CarSelectionUIHandler.staticscript.BarInfo("SpeedBar", 0.1f * (mi_carIndex - 0.75f));
            CarSelectionUIHandler.staticscript.BarInfo("BrakeBar", 0.125f * (mi_carIndex  - 0.65f));
            CarSelectionUIHandler.staticscript.BarInfo("HandleBar", 0.15f * (mi_carIndex  - 0.55f));
        }
    }

    #endregion


    public int CarSelected()
    {
        return mi_carIndex;
    }

    void CheckShareButtons()
    {
        // The buttons appear only on the third and fifth vehicles, and only when the stored value
        // is exactly "false". An unset key returns an empty string, which keeps them hidden.
        if (mi_carIndex == 3 && (PlayerPrefs.GetString(StaticVariables.sv_shareBtn1) == "false"))
        {
            shareBtn1.SetActive(true);
        }
        else
        {
            shareBtn1.SetActive(false);
        }
        if (mi_carIndex == 5 && (PlayerPrefs.GetString(StaticVariables.sv_shareBtn2) == "false"))
        {
            shareBtn2.SetActive(true);
        }
        else
        {
            shareBtn2.SetActive(false);
        }
    }

    #endregion

    #endregion
}
