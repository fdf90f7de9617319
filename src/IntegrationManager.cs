/*
 * Keeps one persistent object that passes game requests on to ad networks, Google Analytics,
 * in-app purchases, Android local notifications and a share intent. Start first lets ad and
 * analytics IDs stored in PlayerPrefs replace the inspector values. It then configures and starts
 * the analytics session and hooks the Chartboost rewarded-video callbacks, which only log. The ad
 * methods check the PlayerPrefs "removeads" flag and then call AllAds.instance, picked by a number
 * or a name. Pausing the app schedules one notification per configured entry, and resuming cancels
 * them all.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;
using System.Collections.Generic;

public class IntegrationManager : MonoBehaviour
{
 
	//Ad IDs 
	public string AdmobBannerID = string.Empty;
	/// <summary>
	/// UpdateAdIDs overwrites this from the "AdmobInterstitials" PlayerPrefs key when that key
	/// holds a non-empty string.
	/// </summary>
	public string AdmobInterstetialID = string.Empty;
	public string HeyzappID = string.Empty;
	public string UnityAds = string.Empty;
	/// <summary>
	/// Copied into Analytics.androidTrackingCode in Start, after UpdateAdIDs has had the chance to
	/// replace it from PlayerPrefs.
	/// </summary>
	public string AnalyticsID = string.Empty;

	//User Bools
	public bool UnityTestAds = false;
	public bool HeyzAppFetchatStart = false;
	/// <summary>
	/// When true, both purchase methods call IAPs.Instance.TestPurchase and ignore the requested
	/// ID.
	/// </summary>
	public bool TestInAppPurchases = false;

public GoogleAnalyticsV4 Analytics;
	
		//InApps
	[System.Serializable]
	public class Consumable{
		public string BundleID;
		public int Cash;
		public int Coins;
	}
	[System.Serializable]
	public class NonConsumable{
		public string BundleID;
		public int PlayerPrefs;
	}
	[System.Serializable]
	public class InAppsManager{
		public Consumable[] Consumable;
		public NonConsumable[] NonConsumable;
	}

	public InAppsManager inappsManager;

	//LocalNotifications
	[System.Serializable]
	public class NotificationManager{
		public int Seconds;
		public int Rewards;
		
	}
	/// <summary>
	/// Each pause schedules one notification per element, and the element's index becomes its
	/// notification ID.
	/// </summary>
	public NotificationManager[] notificationmanager;


	public UnityEngine.UI.Text StatusTexts;


	public void StatusTextChange(string Text){
		StatusTexts.text = Text;
	}

	//Pop up for NonCosumable Purchase
	public UnityEngine.UI.Text PopUpMessage;
	public GameObject PopUp;
	public GameObject parent;

	/// <summary>
	/// Found with FindObjectOfType on first access and then cached; Awake does not assign it, so
	/// the first lookup returns whichever IntegrationManager is in the scene at that moment.
	/// </summary>
	protected static IntegrationManager _instance = null;
	/// <summary>
	/// Gets the instance.Singleton
	/// </summary>
	/// <value>The instance.</value>
	public static IntegrationManager Instance
	{
		get 
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(IntegrationManager)) as IntegrationManager;
			}
			return _instance;
		}
	}

	
	/// <summary>
	/// Static, so it outlives scene loads: the first instance to wake keeps itself across scenes,
	/// and any later copy, such as one in a scene that is loaded again, destroys itself.
	/// </summary>
	private static bool ObjCreated=false;
	/// <summary>
	/// Holds the 20 most recent callback log lines, newest first.
	/// </summary>
	private List<string> delegateHistory = new List<string>();
	private bool showRewardedVideo = true;
	void Awake(){
		if(!ObjCreated){
			DontDestroyOnLoad (this.gameObject);
			ObjCreated = true;

		}else{
			Destroy(this.gameObject);
		}

	}





	// Use this for initialization
	void Start()
	{

	


		LoadLaunchNotification();
		// Must run before the Analytics setup below, so that a tracking ID stored in PlayerPrefs
		// reaches androidTrackingCode.
		UpdateAdIDs ();
		//Analytics Work
		Analytics.androidTrackingCode = AnalyticsID;
		Analytics.bundleIdentifier = Application.bundleIdentifier;
		Analytics.productName = Application.productName;
		Analytics.StartSession();
		Analytics.LogScreen("Main_Menu");
		Analytics.enableAdId = true;

		StatusTextChange("Start"); 



				// These handlers only write to AddLog; shouldDisplayRewardedVideo is the one whose
				// return value matters, because it decides whether a rewarded video may display.
				ChartboostSDK.Chartboost.didInitialize += didInitialize;
				

				ChartboostSDK.Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
				ChartboostSDK.Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
				ChartboostSDK.Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
				ChartboostSDK.Chartboost.didClickRewardedVideo += didClickRewardedVideo;
				ChartboostSDK.Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
				
				ChartboostSDK.Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;
				ChartboostSDK.Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;







	}
	void didInitialize(bool status) {
		AddLog(string.Format("didInitialize: {0}", status));
		
	}
	public void ShowChartBoost_Interstitial() {
		ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
		ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
	}
	public void ShowChartBoost_RewardedVideo() {
		ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.Default);
		ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.Default);
	}
	public void ShowMoreGames() {
		ChartboostSDK.Chartboost.showMoreApps(ChartboostSDK.CBLocation.Default);
	}
	
	void didFailToLoadRewardedVideo(ChartboostSDK.CBLocation location, ChartboostSDK.CBImpressionError error) {
		AddLog(string.Format("didFailToLoadRewardedVideo: {0} at location {1}", error, location));
	}
	
	void didDismissRewardedVideo(ChartboostSDK.CBLocation location) {
		AddLog("didDismissRewardedVideo: " + location);
	}
	
	void didCloseRewardedVideo(ChartboostSDK.CBLocation location) {
		AddLog("didCloseRewardedVideo: " + location);
	}
	
	void didClickRewardedVideo(ChartboostSDK.CBLocation location) {
		AddLog("didClickRewardedVideo: " + location);
	}
	
	void didCacheRewardedVideo(ChartboostSDK.CBLocation location) {
		AddLog("didCacheRewardedVideo: " + location);
	}
	
	/// <summary>
	/// Chartboost asks this before it shows a rewarded video; the code here never sets
	/// showRewardedVideo to false, so every request is allowed.
	/// </summary>
	bool shouldDisplayRewardedVideo(ChartboostSDK.CBLocation location) {
		AddLog("shouldDisplayRewardedVideo @" + location + " : " + showRewardedVideo);
		return showRewardedVideo;
	}
	
	void didCompleteRewardedVideo(ChartboostSDK.CBLocation location, int reward) {
		AddLog(string.Format("didCompleteRewardedVideo: reward {0} at location {1}", reward, location));
	}
	
	void didDisplayRewardedVideo(ChartboostSDK.CBLocation location) {
		AddLog("didDisplayRewardedVideo: " + location);
	}

	/// <summary>
	/// Trims the history to 20 entries: after the 21st insert the count is 21, so RemoveRange(20,
	/// 1) drops the oldest entry at index 20.
	/// </summary>
	void AddLog(string text) {
		Debug.Log(text);
		delegateHistory.Insert(0, text + "\n");

		var count = delegateHistory.Count;
		if (count > 20)
		{
			delegateHistory.RemoveRange(20, count - 20);
		}
	}

	public void UpdateAdIDs(){

		// A stored value replaces the inspector ID only when the key holds a non-empty string; a
		// missing key leaves the inspector value in place.
		if(PlayerPrefs.GetString ("AdmobBannerID")!=string.Empty){
			AdmobBannerID = PlayerPrefs.GetString ("AdmobBannerID");

		}
	
	
		if(PlayerPrefs.GetString ("AdmobInterstitials")!=string.Empty){
			AdmobInterstetialID = PlayerPrefs.GetString ("AdmobInterstitials");
		}
		
		if(PlayerPrefs.GetString ("Heyzap")!=string.Empty){
			HeyzappID = PlayerPrefs.GetString ("Heyzap");
		}

		if(PlayerPrefs.GetString ("Unity")!=string.Empty){
			UnityAds = PlayerPrefs.GetString ("Unity");
		}
		if (PlayerPrefs.GetString ("Analytics") != string.Empty) {
			AnalyticsID = PlayerPrefs.GetString ("Analytics");
		}
     
	}



	//Update
	void Update(){

	}
	public void LogScreen(string ScreenName){
		Analytics.LogScreen(ScreenName);
	}

	public void LogEvent(string text){

		// Fields are split on commas as category, action, label: "MainMenu,Facebook,LikePage" logs
		// category MainMenu, action Facebook and label LikePage. Extra fields are ignored, fewer
		// than three send nothing, and a comma inside a field splits it.
		string[] array = text.Split(',');
		if (array.Length >= 3) {
			EventHitBuilder ev = new EventHitBuilder ().SetEventCategory (array [0]).SetEventAction (array [1]).SetEventLabel (array [2]);
			Analytics.LogEvent (ev);
			
		}
	}

	public void LogEventWithValue(string text){
		
		string[] array = text.Split(',');

		// The fourth field goes through int.Parse, so "MainMenu,Facebook,LikePage,1" logs value 1,
		// while a non-numeric fourth field throws FormatException before anything is logged.
		if (array.Length >= 4) {
			EventHitBuilder ev = new EventHitBuilder ().SetEventCategory (array [0]).SetEventAction (array [1]).SetEventLabel (array [2]).SetEventValue (int.Parse (array [3]));
			Analytics.LogEvent (ev);
			
		}
	}

	public void OnButtonEvents(){

		LogEventWithValue ("MainMenu,Facebook,LikePage,1");
	}

	public void ButtonEvents2(){
		LogEvent ("MainMenu,Facebook,LikePage");
	}


	//Ads Managment

	public void OnPlayAd(int Adnum){
		// A stored "removeads" of 1 blocks every ad here, and any other value or a missing key
		// lets it run. Adnum 1 shows an Admob interstitial, 2 a Heyzap video and 3 a Unity video;
		// any other number shows nothing.
		if (PlayerPrefs.GetInt("removeads",0)==1) {
			return;
		}

		switch(Adnum){
		case 1:

			AllAds.instance.ShowAdmobInterstetials();
			break;
		case 2:
			AllAds.instance.ShowHeyzAppVideo();

			Debug.Log("OnPlay");
			break;
		case 3:
			AllAds.instance.ShowUnityVideo();
			break;
		}
	}
	public void OnPauseAds(int Adnum){
		if (PlayerPrefs.GetInt("removeads",0)==1) {
			return;
		}

		switch(Adnum){
		case 1:
			AllAds.instance.ShowAdmobInterstetials();
			break;
		case 2:
			AllAds.instance.ShowHeyzAppVideo();
			Debug.Log("Pause");
			break;
		case 3:
			AllAds.instance.ShowUnityVideo();
			break;
		}
	}
	public void OnHomeAds(int Adnum){
		if (PlayerPrefs.GetInt("removeads",0)==1) {
			return;
		}

		switch(Adnum){
		case 1:

			AllAds.instance.ShowAdmobInterstetials();
			Debug.Log("Home");
			break;
		case 2:
			// Unlike the play and pause hooks, choice 2 here shows a Heyzap interstitial rather
			// than a video.
			AllAds.instance.ShowHeyzAppInterstetials();

			
			break;
		case 3:
			AllAds.instance.ShowUnityVideo();
			break;
		}
	}
	public void OnReplayAds(int Adnum){
		if (PlayerPrefs.GetInt("removeads",0)==1) {
			return;
		}

		switch(Adnum){
		case 1:
			AllAds.instance.ShowAdmobInterstetials();
			Debug.Log("Replay");
			break;
		case 2:
			AllAds.instance.ShowHeyzAppInterstetials();
			break;
		case 3:
			AllAds.instance.ShowUnityVideo();
			break;
		}
	}
	public void OnExitAds(int Adnum){
		if (PlayerPrefs.GetInt("removeads",0)==1) {
			return;
		}

		switch(Adnum){
		case 1:

			AllAds.instance.ShowAdmobInterstetials();
			Debug.Log("Exit");
			break;
		case 2:
			AllAds.instance.ShowHeyzAppInterstetials();
			break;
		case 3:
			AllAds.instance.ShowUnityVideo();
			break;
		}
	}

	public void ShowStaticAd(string adname){
		if (PlayerPrefs.GetInt("removeads",0)==1) {
			return;
		}

		switch(adname){
		case"Admob":
			AllAds.instance.ShowAdmobInterstetials();
			break;
		case"Unity":
			
			AllAds.instance.ShowUnityVideo();
			break;
		case"Heyzapp":
			AllAds.instance.ShowHeyzAppInterstetials();
			break;
		}
	}
	/// <summary>
	/// Only "Unity" and "Heyzapp" are matched, case-sensitively; "Admob" or any other name shows
	/// nothing.
	/// </summary>
	public void ShowVideoAds(string adname){
		if (PlayerPrefs.GetInt("removeads",0)==1) {
			return;
		}

		
		switch(adname){
	
		case"Unity":
			AllAds.instance.ShowUnityVideo();
			break;
		case"Heyzapp":
			AllAds.instance.ShowHeyzAppVideo();
			break;
		}
	}
	/// <summary>
	/// This method skips the "removeads" check, so rewarded videos still play after ads have been
	/// removed.
	/// </summary>
	public void ShowRewardedVideoAds(string adname){

		
		switch(adname){
		case"Admob":
			AllAds.instance.ShowAdmobRewardedVideo();
			break;
		case"Unity":
			AllAds.instance.showUnityAdRewarded();
			break;
		case"Heyzapp":
			AllAds.instance.IncentivizedHeyApp();
			break;
		}
	}
	//PopUp CallBack
	public void callbackPopUp(){
		// Works on a new copy of the PopUp object; passing false to SetParent keeps the copy's
		// local position and scale, so it is laid out relative to parent.
		var refPopup=Instantiate (PopUp);
		refPopup.GetComponent<PopUp> ().setPopUp("NOT ENOUGH CASH","Buy cash.","Store","StoreButton");
		refPopup.transform.SetParent(parent.transform, false);

	}


	//InAppPuchases

	public void PurchaseConsumable(string InAppID){
		Debug.Log ("In App ID for Consumable = " + InAppID);
		if(TestInAppPurchases){
			IAPs.Instance.TestPurchase();
		}else{
			IAPs.Instance.Purchase_Consumable (InAppID);
		}

	}
	public void PurchaseNonConsumable(string InAppID){
		Debug.Log ("In App ID for Non Consumable = " + InAppID);
		if(TestInAppPurchases){
			IAPs.Instance.TestPurchase();
		}else{
			IAPs.Instance.Purchase_NonConsumable (InAppID);
		}
	}

	public void SceneChangeforHideAdmob(){
		// Loads the scene at build index 1.
		Application.LoadLevel (1);
	}
	//HideAdmobsBanner
	public void HideBanner(){
		AllAds.instance.HideBanner ();
	}

	//Local Notification

	void LocalNotifications(){



		// Each pause schedules a fresh set: an entry with Seconds 3600 and Rewards 50 at index 0
		// becomes notification 0, reading "Come Back and get 50 Coins." with 3600 as its delay.
		AndroidNotificationBuilder[] builder=new AndroidNotificationBuilder[notificationmanager.Length];
		for (int i = 0; i < notificationmanager.Length; i++) {
			builder[i] = new AndroidNotificationBuilder (i, Application.productName, "Come Back and get "+notificationmanager[i].Rewards.ToString ()+" Coins.", notificationmanager[i].Seconds);


			
			//You can set unity modules names for icon or sound
			builder [i].SetIconName ("notification_icon_name");
			builder [i].SetSoundName ("notification_sound_name");
			
			builder [i].SetVibration (true);

			SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification( builder[i] );

		}
	

	}


	void LoadLaunchNotification(){
		// The handler is attached before the load request, so the loaded launch ID reaches
		// OnNotificationIdLoaded.
		SA_Singleton<AndroidNotificationManager>.instance.OnNotificationIdLoaded += OnNotificationIdLoaded;
		SA_Singleton<AndroidNotificationManager>.instance.LocadAppLaunchNotificationId();
	}

	/// <summary>
	/// Unity passes true when the app goes to the background, which schedules the reminders, and
	/// false on return, which clears them so repeated pauses don't leave old ones pending.
	/// </summary>
	public void OnApplicationPause(bool pauseStatus){
		if(pauseStatus){
			LocalNotifications();

		}else{
			SA_Singleton<AndroidNotificationManager>.instance.CancelAllLocalNotifications();


		}
	}


	void OnNotificationIdLoaded( int notificationid ) {
	
		StatusTexts.text = "Loaded " + notificationid.ToString();
	}


	//Message Buttons
	public void OkButtonClick(){
		PopUp.SetActive (false);
		
	}
	public void CancelButtonClick(){
		PopUp.SetActive (false);
		
	}

	//PostONFacebook
	IEnumerator PostFBScreenshot(){

		string url = "https://files.example/share/icon.png";
		// 1x1 is only a starting size; LoadImageIntoTexture resizes the texture to fit the
		// downloaded image.
		Texture2D texture = new Texture2D(1, 1);
     	WWW www = new WWW(url);
		// Suspends the coroutine until the download finishes, so the texture is loaded only after
		// the data has arrived.
		yield return www;
		www.LoadImageIntoTexture(texture);
		AndroidSocialGate.StartShareIntent("Hello Share Intent", "This is my text to share", texture, "facebook.katana");
		// The texture is created here and isn't stored anywhere else, so it is freed as soon as
		// the share intent has been started.
		Destroy (texture);
	}

	public void ShareFB() {
		StartCoroutine (PostFBScreenshot ());
	
	}
}
