using UnityEngine;

/// <summary>
/// Saved player settings and counts, stored in PlayerPrefs.
/// </summary>
public static class Constants{

	//sound on
	public static bool isSoundOn(){
		
		// A stored 0 means on, and 1 (set by setSound) means off.
		if(PlayerPrefs.GetInt("sound",0)==0){// sound on id 0
			return true;
		}
		return false;
	}

	//music on
	public static bool isMusicOn(){
		
		if(PlayerPrefs.GetInt("music",0)==0){ // music on id 0
			return true;
		}

		return false;
		
	}

	// set music on
	public static void setMusic(int val){ // music off id 1
		
		PlayerPrefs.SetInt("music",val);
	}
	
	// set sound on
	public static void setSound(int val){ // sound off id 1
		
		PlayerPrefs.SetInt("sound",val);
	}



    /// <summary>
    /// A new player starts with 3 missiles.
    /// </summary>
    public static int GetTotalMissile()
    {
        return PlayerPrefs.GetInt("TotalMissile", 3);
    }
    /// <summary>
    /// val is added to the current count, not assigned. The result is clamped at 0, so spending
    /// more than is held leaves 0.
    /// </summary>
    public static void SetTotalMissile(int val)
    {
        int totalMissile = GetTotalMissile() + val;
        if (totalMissile <= 0)
        {
            totalMissile = 0;
        }
        PlayerPrefs.SetInt("TotalMissile", totalMissile);
    }

    public static int GetTotalCash()
    {
        return PlayerPrefs.GetInt("TotalCash", 0);
    }
    public static void SetTotalCash(int val)
    {
        int totalcash = GetTotalCash() + val;
        if (totalcash <= 0)
        {
            totalcash = 0;
        }
        PlayerPrefs.SetInt("TotalCash", totalcash);
    }


    /// <summary>
    /// Score is kept under "TotalPlayerScore", the value the leaderboard submits.
    /// </summary>
    public static int GetTotalScore()
    {
        return PlayerPrefs.GetInt("TotalPlayerScore", 0);
    }
    public static void SetTotalScore(int val)
    {
        int totalscore = GetTotalScore() + val;
        if(totalscore<=0)
        {
            totalscore = 0;
        }
        PlayerPrefs.SetInt("TotalPlayerScore",totalscore);
    }
}
