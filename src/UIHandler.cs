/*
 * Holds the menu panels and their back buttons, set in the Inspector, so other scripts such as
 * TopBarUI can toggle them, as with backMoreGame.
 */
using UnityEngine;


public class UIHandler : MonoBehaviour {

    public GameObject mainMenuPanel;
    public GameObject missionSelectionPanel;
    public GameObject vehicleSelectionPanel;
    public GameObject missileScreenUI;
    public GameObject vehiclePanel;
    public GameObject backExitBtn, backMissionSelectionBtn, backSpin, backVehicleScreenBtn,
        backMissileScreenBtn;

    public GameObject backInapp;
    public GameObject backMoreGame;

}
