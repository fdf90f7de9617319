/*
 * Keeps a profile panel in step with the Google Play sign-in state and turns one button into
 * either a sign-in or a leaderboard opener. The connection events and the state check in Start
 * fill in the name and icon. Update recomputes actionType every frame from
 * GooglePlayConnection.State, and actionOfProfile reads it. The signed-in account is saved under
 * "PlayerGPS" for later connects, and "TotalPlayerScore" is submitted on connect and before the
 * leaderboard opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderBoardManager : MonoBehaviour {

	/// <summary>
	/// Leaderboard ID used by both score submissions.
	/// </summary>
	private const string LEADERBOARD_NAME= "leaderboard_leaderboard";
    
    public  Image UserIcon;
    
    public  Text UserName;
    public Texture2D defaultTexture;

	Texture2D texture;

	[HideInInspector]
	string actionType="connect";
	void OnEnable() {
		// Removed first, so enabling again does not add the handlers a second time.
		GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
		GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;

		
		
	}

	// Use this for initialization
	void Start () {

	

		if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {

			OnPlayerConnected();
		} else {
			OnPlayerDisconnected();
		}
	
	}

	/// <summary>
	/// Removes the same three handlers that OnEnable adds, so the static events stop calling this
	/// component once it is destroyed.
	/// </summary>
	void OnDestroy() {
		GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
		
	}
	// Update is called once per frame
	void Update () {
		// Overrides whatever the handlers set, so the button follows the live connection state
		// within one frame.
		if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			
			actionType="profile";
		} else {
			
			actionType="connect";
		}
	}


    public void showLeaderBoardsUI()
    {
    	
		SA_Singleton<GooglePlayManager>.Instance.SubmitScore(LEADERBOARD_NAME, PlayerPrefs.GetInt("TotalPlayerScore"));
       SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardsUI();
    }

	void OnPlayerDisconnected() {
		

		UserName.text = "Player Disconnected";
		// Falls back to defaultTexture, using the full texture rect, a centred pivot and 100
		// pixels per unit.
		UserIcon.overrideSprite = Sprite.Create (defaultTexture, new Rect (0, 0, defaultTexture.width, defaultTexture.height), new Vector2 (0.5f, 0.5f), 100);
		actionType = "connect";
		Debug.Log ("Connection Failed");
	}
	
	void OnPlayerConnected() {

		actionType = "profile";
		// Saved so actionOfProfile and PlayServiceStartup can pass this account back to Connect;
		// both do so only when it contains "@".
		PlayerPrefs.SetString("PlayerGPS",SA_Singleton<GooglePlayManager>.Instance.currentAccount);
		UserName.text = SA_Singleton<GooglePlayManager>.Instance.player.name;
		
		// With no icon, the sprite already on UserIcon stays in place.
		if(SA_Singleton<GooglePlayManager>.Instance.player.icon != null) {
			 texture = SA_Singleton<GooglePlayManager>.Instance.player.icon;
			UserIcon.overrideSprite=Sprite.Create(texture,new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
		}
		SA_Singleton<GooglePlayManager>.Instance.SubmitScore(LEADERBOARD_NAME, PlayerPrefs.GetInt("TotalPlayerScore"));

		Debug.Log("Connection Succeeded");
	}

	void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
		if(result.IsSuccess) {
			
			Debug.Log("Connected!");
		} else {

			
			
			Debug.Log("C0nnection failed with code: " +  result.code.ToString());
			UserName.text="Player Disconnected  "+result.code.ToString();
		}
		
		
	}



	public void actionOfProfile(){
		if(actionType.Equals("profile")) {
			showLeaderBoardsUI();
		} else if(actionType.Equals("connect")) {
			
			UserName.text = "Connecting...";
			// A saved account containing "@" is reused; otherwise Connect is called without an
			// account.
			if(PlayerPrefs.HasKey("PlayerGPS") && PlayerPrefs.GetString("PlayerGPS").Contains("@"))
			{
				SA_Singleton<GooglePlayConnection>.Instance.Connect(PlayerPrefs.GetString("PlayerGPS"));
			}
			else
			{
				SA_Singleton<GooglePlayConnection>.Instance.Connect();
			}
			
			
		
		}
		print (actionType);
	}


}
