using UnityEngine;
using UnityEngine.UI;

public class CarSelectionUIHandler : MonoBehaviour
{
    public static CarSelectionUIHandler staticscript;               //Main Script

    public Image[] bars;                                            //Speed, brake and handling bars, found by name.
    public Text costText;
    public int[] carCosts;                                          //Cost of each vehicle, 0-based.
    public GameObject lockObject;                                   //Shown while the selected vehicle is locked.

    void OnEnable()
    {
        if (staticscript == null)
        {
            staticscript = this;
        }
    }

    void OnDisable()
    {
        if (staticscript != null)
        {
            staticscript = null;
        }
    }

    void Awake()
    {
        // On a first run the share flags are unset; CameraHandler shows a share button only while its flag is "false".
        foreach (string key in new[] { StaticVariables.sv_shareBtn1, StaticVariables.sv_shareBtn2 })
            if (!PlayerPrefs.HasKey(key))
                PlayerPrefs.SetString(key, "false");
    }

    public void BarInfo(string barName, float value)
    {
        foreach (Image bar in bars)
            if (bar.gameObject.name == barName)
                bar.fillAmount = value;
    }

    public void CarCost(int index)
    {
        costText.text = carCosts[index].ToString();
    }

    public void CarUnlockCheck(int index)
    {
        // The first vehicle is always unlocked; another once PlayerPrefs holds 1 under its key.
        lockObject.SetActive(index > 0 && PlayerPrefs.GetInt("CarUnlocked" + index) != 1);
    }
}
