/*
 * Shared game state holding the selected mission, level and vehicle. Per-mission level progress is
 * kept in PlayerPrefs under the mission number followed by an underscore, and defaults to 1
 * unlocked level when nothing is saved.
 */
using UnityEngine;


public class GameController : Singleton<GameController>
{

    public int SelectedMission=1, SelectedLevel=1, SelectedVehicle;

    public SoundController soundController;

    public bool isGameCompleted;
    public int cameFromLevelCompleted;

    public void MissionUnLock()
    {
        if (Singleton<GameController>.Instance.SelectedMission == 1)
        {
            PlayerPrefs.SetInt("Mission_1", 0);
        }
        else if (Singleton<GameController>.Instance.SelectedMission == 2)
        {
            PlayerPrefs.SetInt("Mission_2", 0);
        }
    }

    public int GetUnlockLevels()
    {
        int level = PlayerPrefs.GetInt(SelectedMission + "_", 1);//level 1 is unlock by default level start with 1 
        print("levels unlock :" + level);
        return level;
    }

    public void SetUnlockLevels()
    {
        // Progress advances only when the current level is the highest unlocked one, up to a cap
        // of 10. With mission 2, SelectedLevel 3 and 3 unlocked, the call stores 4 under "2_";
        // with SelectedLevel 2 nothing changes, and at 10 the count stays 10.
        if (SelectedLevel == GetUnlockLevels())//level 1 is unlock by defult 
        {
          int TotalLevelsUnlock=  GetUnlockLevels();
            if (TotalLevelsUnlock != 10)
            {
                TotalLevelsUnlock++;
                PlayerPrefs.SetInt(SelectedMission + "_", TotalLevelsUnlock);

                print("Total Levels Unlock = " + GetUnlockLevels());

            }

        }
    }
}
