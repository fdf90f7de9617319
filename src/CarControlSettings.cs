/*
 * Applies a chosen steering scheme to the assigned car controller and stores it under
 * "WhichCarControlSelect" as 0 for buttons, 1 for tilt and 2 for steering wheel, the same key
 * UIManager reads. It then enables the controller and destroys this selector object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarControlSettings : MonoBehaviour
{

    public RCCCarControllerV2 carControllerObj;

    UIManager uiManager;

    void Start()
    {
        uiManager = FindObjectOfType<UIManager>();

    }


    public void ButtonsControl()
    {

        SetValues(false, false);
        PlayerPrefs.SetInt("WhichCarControlSelect", 0);

    }

    public void SteeringControl()
    {

        SetValues(false, true);
        PlayerPrefs.SetInt("WhichCarControlSelect", 2);
    }

    public void TiltControl()
    {

        SetValues(true, false);
        PlayerPrefs.SetInt("WhichCarControlSelect", 1);
    }

    void SetValues(bool tilt, bool steering)
    {
        carControllerObj.useAccelerometerForSteer = tilt;
        carControllerObj.steeringWheelControl = steering;
        carControllerObj.enabled = true;

        // Destroying the object ends the selector, so each instance applies only one choice.
        Destroy(this.gameObject);
    }
}
