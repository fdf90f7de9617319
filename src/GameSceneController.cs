using UnityEngine;

/// <summary>
/// PlayScene's level rules: the targets to kill and the seconds given for each level. The level is
/// won, once, when UIManager's kill tally reaches its targets.
/// </summary>
public class GameSceneController : MonoBehaviour
{
    public int[] levelTargets;
    public int[] levelSeconds;

    UIManager uiManager;

    void Start()
    {
        uiManager = FindObjectOfType<UIManager>();
    }

    public int GetTotalTargetTokill()
    {
        return levelTargets[Singleton<GameController>.Instance.SelectedLevel - 1];
    }

    public int GetTotalTimeTokill()
    {
        return levelSeconds[Singleton<GameController>.Instance.SelectedLevel - 1];
    }

    void Update()
    {
        if (Singleton<GameController>.Instance.isGameCompleted || uiManager.TotalTargetKill < GetTotalTargetTokill())
        {
            return;
        }

        Singleton<GameController>.Instance.isGameCompleted = true;
        Singleton<GameController>.Instance.SetUnlockLevels();
        Constants.SetTotalCash(uiManager.TotalCashEarn);
        Constants.SetTotalScore(uiManager.TotalCashEarn);
        uiManager.EndingMsg("Mission Completed! You earned " + uiManager.TotalCashEarn + " cash.");
        uiManager.GameCompleted();
    }
}
