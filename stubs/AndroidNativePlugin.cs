// Stand-in for the Android native plug-in: Google Play sign-in and leaderboards, local
// notifications and the share intent. It prints what it is asked; sign-in needs no server: it
// fails offline and otherwise signs in the given account, or the machine's user at localhost.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// The plug-in's singleton base: the T in the scene, or one made on a new object kept across scenes,
// as the game's own Singleton<T> does.
public class SA_Singleton<T> : Singleton<T> where T : MonoBehaviour
{
    public static T instance { get { return Instance; } }
}

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public enum GP_ConnectionResultCode { SUCCESS, NETWORK_ERROR }

public class GooglePlayConnectionResult
{
    public GP_ConnectionResultCode code;
    public bool IsSuccess { get { return code == GP_ConnectionResultCode.SUCCESS; } }
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    public static GPConnectionState State = GPConnectionState.STATE_DISCONNECTED;
    public static event Action ActionPlayerConnected, ActionPlayerDisconnected;
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

    public void Connect() { Connect(Environment.UserName + "@localhost"); }

    /// <summary>
    /// Answers within the call and contacts no server: offline gives NETWORK_ERROR, otherwise the
    /// account is signed in. The real plug-in connects through Google Play services and reports
    /// later.
    /// </summary>
    public void Connect(string accountName)
    {
        Debug.Log("Google Play: connecting " + accountName);
        var result = new GooglePlayConnectionResult();
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            result.code = GP_ConnectionResultCode.NETWORK_ERROR;
            State = GPConnectionState.STATE_DISCONNECTED;
        }
        else
        {
            State = GPConnectionState.STATE_CONNECTED;
            GooglePlayManager manager = SA_Singleton<GooglePlayManager>.Instance;
            manager.currentAccount = accountName;
            manager.player = new GooglePlayerTemplate { name = accountName.Split('@')[0] };
        }
        if (ActionConnectionResultReceived != null) ActionConnectionResultReceived(result);
        Action raised = result.IsSuccess ? ActionPlayerConnected : ActionPlayerDisconnected;
        if (raised != null) raised();
    }
}

public class GooglePlayerTemplate
{
    public string name;
    public Texture2D icon;
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    public string currentAccount;
    public GooglePlayerTemplate player;
    readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();

    public void SubmitScore(string leaderboardId, long score)
    {
        long best;
        if (!bestScores.TryGetValue(leaderboardId, out best) || score > best) bestScores[leaderboardId] = score;
        Debug.Log("Google Play: score " + score + " submitted to " + leaderboardId);
    }

    public void ShowLeaderBoardsUI()
    {
        // Prints the best scores kept for this run instead of opening Google Play's leaderboard
        // screen.
        foreach (var entry in bestScores) Debug.Log("Leaderboard " + entry.Key + ": " + currentAccount + " " + entry.Value);
    }
}

public class AndroidNotificationBuilder
{
    public readonly int id, seconds;
    public readonly string title, message;
    string iconName, soundName;
    bool vibration;

    public AndroidNotificationBuilder(int id, string title, string message, int seconds)
    {
        this.id = id;
        this.title = title;
        this.message = message;
        this.seconds = seconds;
    }

    public void SetIconName(string name) { iconName = name; }
    public void SetSoundName(string name) { soundName = name; }
    public void SetVibration(bool vibration) { this.vibration = vibration; }
}

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
    public event Action<int> OnNotificationIdLoaded;
    public readonly List<AndroidNotificationBuilder> scheduled = new List<AndroidNotificationBuilder>();

    public void ScheduleLocalNotification(AndroidNotificationBuilder builder)
    {
        scheduled.Add(builder);
        Debug.Log("Notification " + builder.id + " in " + builder.seconds + " s: " + builder.title + " - " + builder.message);
    }

    public void CancelAllLocalNotifications()
    {
        scheduled.Clear();
        Debug.Log("Notifications cancelled");
    }

    /// <summary>Answers on the next frame, as the device does; -1: the app was not opened from a notification.</summary>
    public void LocadAppLaunchNotificationId() { StartCoroutine(LaunchNotificationId()); }

    IEnumerator LaunchNotificationId()
    {
        yield return null;
        if (OnNotificationIdLoaded != null) OnNotificationIdLoaded(-1);
    }
}

public static class AndroidSocialGate
{
    public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern)
    {
        // Only prints; the real call opens Android's share chooser.
        Debug.Log("Share to " + packageNamePattern + ": " + caption + " - " + message + " (" + texture.width + "x" + texture.height + " picture)");
    }
}
