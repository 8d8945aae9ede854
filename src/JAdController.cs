/*
 * Picks, for each game screen, which ad network to load and show, taking the choice from a
 * downloaded XML schedule or a built-in fallback, and spaces out each network's shows with a
 * cooldown in seconds. Start downloads and parses the schedule into placement codes and timers.
 * SetAdsSequenceVal then validates the codes and starts CreatesAds, which preloads the ads, the
 * banner, the social button and a local notification. LoadAd and ShowAd turn a placement name into
 * a method name and dispatch it with SendMessage, so code "c" reaches c() or Showc(). A persisted
 * purchase flag blocks showing but not loading.
 */
using UnityEngine;
using System.Collections;

public class JAdController : MonoBehaviour {

	JGoogleDll jgoogleDll;
	JGoogleAnalytics jGoogleAnalytics ;
	ChartboostExample jChartBoost;
	JGplusCaller jGplusCaller;
	JNotificationNative jNotificationNative;

	/// <summary>
	/// Slots 0 to 6 hold the six placement codes and the adc flag, slots 7 and 8 the two cooldown
	/// strings, and slots 9 and 10 the upgrade and store placements; nodeTime uses three of its
	/// four slots.
	/// </summary>
	string[] nodeVal=new string[11];
	string[] nodeTime=new string[4];
	/// <summary>
	/// These cooldowns, in seconds, are measured against Time.time, and the defaults stand unless
	/// the schedule replaces them.
	/// </summary>
	int timeToLoad=30;
	int timeToC=10;
	int timeToAmz=10;
	int timeToLoadAdc=5;
	/// <summary>
	/// timeToU has no default, so unless the schedule sets it, it is 0 and Showu shows on every
	/// call.
	/// </summary>
	int timeToU;
	
	System.Xml.XmlNode adsNode;
	public static JAdController instance;
	
	[HideInInspector] string menu,levelsel,levelcom,levelfail,levelpas,gamewin;
	[HideInInspector] string upgradepage;
	[HideInInspector] string storepage;
	
	/// <summary>
	/// Showadc compares this with "true" exactly, so any other text, including "True", keeps the
	/// adc network from showing.
	/// </summary>
	string shouldShowAdcolony;

	/// <summary>
	/// These are the valid placement codes: ShowAd prefixes them with "Show" to reach Showad,
	/// Showc, Showadc, Showu or Show0, and any other code is replaced by a default.
	/// </summary>
	static readonly string[] adNetworks = { "ad", "c", "adc", "u", "0" };

	/// <summary>
	/// currentTime only holds the last countdown computed; previousTime is shared by Showad,
	/// Showadc and ShowChartBoost, while previousTimec and previousTimeu belong to Showc and Showu.
	/// </summary>
	float currentTime;
	float previousTime;
	float previousTimec;
	float previousTimeu;
	
	void Awake ()
	{
		// Because Awake runs before any Start, other scripts can reach the controller through this
		// static field from their Start.
		instance=this;
	}
	
	public static void SetNoAdsPurchased(){
		// The flag is persisted in PlayerPrefs, so the no-ads state survives restarts, and nothing
		// in this class clears it.
		PlayerPrefs.SetInt("NoAds",1);
	}
	
	public static bool isNoAdsPurchased(){
		// GetInt returns 0 for a missing key, so a fresh install counts as not purchased.
		if(PlayerPrefs.GetInt("NoAds")==1)
			return true;
		return false;
	}
	
	public void NoAdsPurchasedSucc(){
		SetNoAdsPurchased();
	}
	
	/// <summary>
	/// Runs as a coroutine so the schedule download can be awaited; if the request errors or its
	/// body can't be read, the hard-coded sequence is used.
	/// </summary>
	IEnumerator  Start ()
	{
		// GetComponent searches only this GameObject, so each helper must sit beside this script.
		jGoogleAnalytics = GetComponent<JGoogleAnalytics>();
		jgoogleDll = GetComponent<JGoogleDll>();
		jChartBoost = GetComponent<ChartboostExample>();
		jGplusCaller= GetComponent<JGplusCaller>();
		jNotificationNative = GetComponent<JNotificationNative>(); 
		
		// Keeps the controller and its timers alive across scene loads.
		DontDestroyOnLoad(gameObject);
		string url = "http://galrotor.com/mobilegames/datagames/impossiblebuslicensetraining.xml";
		
		WWW www = new WWW (url);
		// Start goes no further until the download finishes or fails.
		yield return www;
		if (www.error == null) {
			// Only a successful download starts the ad/adc countdown from now; on an error
			// previousTime stays 0, so the first Showad can fire once Time.time reaches
			// timeToLoad.
			previousTime=Time.time;
			
			// A body that doesn't parse, or lacks an attribute, gets the built-in sequence too.
			try {
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument ();
				doc.LoadXml (www.text);
				adsNode = doc.SelectNodes ("GameName/ads")[0];
			
				nodeVal[0]=adsNode.Attributes.GetNamedItem ("menu").Value;
				nodeVal[1]=adsNode.Attributes.GetNamedItem ("levelsel").Value;
				nodeVal[2]=adsNode.Attributes.GetNamedItem ("levelcom").Value;
				nodeVal[3]=adsNode.Attributes.GetNamedItem ("levelfail").Value;
				nodeVal[4]=adsNode.Attributes.GetNamedItem ("levelpas").Value;
				nodeVal[5]=adsNode.Attributes.GetNamedItem ("gamewin").Value;
				nodeVal[6]=adsNode.Attributes.GetNamedItem ("adc").Value;
			
				nodeVal[7]=adsNode.Attributes.GetNamedItem ("adtime").Value;
				nodeVal[8]=adsNode.Attributes.GetNamedItem ("adctime").Value;
			
				nodeVal[9]=adsNode.Attributes.GetNamedItem ("upgradepage").Value;
				nodeVal[10]=adsNode.Attributes.GetNamedItem ("storepage").Value;
			
			
				nodeTime[0]=adsNode.Attributes.GetNamedItem ("ctime").Value;
				nodeTime[1]=adsNode.Attributes.GetNamedItem ("utime").Value;
				nodeTime[2]=adsNode.Attributes.GetNamedItem ("utime").Value;
			
				// Each timer is assigned as soon as it parses, so a failure part-way leaves the
				// earlier ones changed: a bad adctime still leaves timeToC, timeToU, timeToAmz and
				// timeToLoad from the file, while the placements revert to defaults.
				timeToC=int.Parse(nodeTime[0]);
				timeToU=int.Parse(nodeTime[1]);
				timeToAmz=int.Parse(nodeTime[2]);
			
				timeToLoad=int.Parse(nodeVal[7]);
				timeToLoadAdc=int.Parse(nodeVal[8]);
			
			
				// Slots 7 and 8 are left out here because they held timers, not placements.
				SetAdsSequenceVal(nodeVal[0],nodeVal[1],nodeVal[2],nodeVal[3],nodeVal[4],nodeVal[5],nodeVal[6],nodeVal[9],nodeVal[10]);
			} catch (System.Exception) {
				// The built-in sequence passes adc "false", so the adc network never shows on this
				// path.
				SetAdsSequenceVal("ad","c","ad","adc","ad","c","false","ad","adc");
			}
		} else {
			SetAdsSequenceVal("ad","c","ad","adc","ad","c","false","ad","adc");
		}
		
	}
	
	void SetAdsSequenceVal (string m,string ls,string lc,string lf, string lp, string gw,string adc, string up,string sp)
	{
		// Each placement is validated on its own: a menu of "xyz" becomes "ad", while a valid
		// levelsel of "u" is kept.
		menu=AdNetworkOrDefault(m,"ad");
		levelsel=AdNetworkOrDefault(ls,"c");
		levelcom=AdNetworkOrDefault(lc,"ad");
		levelfail=AdNetworkOrDefault(lf,"adc");
		levelpas=AdNetworkOrDefault(lp,"ad");
		gamewin=AdNetworkOrDefault(gw,"c");
		
		upgradepage = AdNetworkOrDefault(up,"ad");
		storepage = AdNetworkOrDefault(sp,"adc");
		
		// Unlike the placements, the adc flag is stored without validation.
		shouldShowAdcolony=adc;
		// Ad creation begins only after the placements are set, whichever branch chose them.
		StartCoroutine(CreatesAds());
	}
	
	private static string AdNetworkOrDefault(string value, string fallback)
	{
		// The match is exact and case-sensitive; null and "" also fall back because neither
		// appears in adNetworks.
		return System.Array.IndexOf(adNetworks, value) >= 0 ? value : fallback;
	}
	
	IEnumerator CreatesAds()
	{
		// Each zero-second wait defers the next step to a later frame, so the loaders don't all
		// run in the same frame.
		yield return new WaitForSeconds(0f);
		LoadChartBoost();
		yield return new WaitForSeconds(0f);
		CreateFullAdmob();
		CreateBanner();
		yield return new WaitForSeconds(2f);
		// On a 1280×720 screen, for example, the button goes at (608, 3) after truncation to int.
		float xval =Screen.width*0.475f;
		float yval=Screen.height*0.005f;
		
		jGplusCaller.CreateGPlusButton((int)xval,(int)yval);
		// The local notification is scheduled 10 s after the button, about 12 s after CreatesAds
		// starts.
		yield return new WaitForSeconds(10);
		jNotificationNative.SetLocalNotification();
	}
	
	public void ChangePositionToDefaultGplus()
	{
		jGplusCaller.ChangePositionToDefault();
	}
	
	public void ChangePositionToLeft()
	{
		jGplusCaller.ChangePositionToLeft();
	}
	
	void menu0()
	{
	}
	
	/// <summary>
	/// ShowAd reaches this method when a placement's code is "0", so that placement shows nothing.
	/// </summary>
	void Show0()
	{
	}
	
	
	/// <summary>
	/// SendMessage runs with its default options here, so in Unity a code with no matching method
	/// on this GameObject logs an error. "Null" always loads the "ad" network, and an unknown
	/// placement name does nothing.
	/// </summary>
	public void LoadAd(string at)
	{
		switch(at)
		{
		case "menu": SendMessage (menu); break;
		case "levelsel": SendMessage (levelsel); break;
		case "levelcom": SendMessage (levelcom); break;
		case "levelfail": SendMessage (levelfail); break;
		case "levelpas": SendMessage (levelpas); break;
		case "gamewin": SendMessage (gamewin); break;
		case "upgradepage": SendMessage (upgradepage); break;
			
		case "storepage": SendMessage (storepage); break;
			
		case "Null": SendMessage ("ad"); break;
		}
	}
	
	
	/// <summary>
	/// The ad-free purchase blocks showing only; LoadAd still loads.
	/// </summary>
	public void ShowAd(string at)
	{
		if(isNoAdsPurchased())
			return;
		// A placement set to "adc", for example, becomes "Showadc". DontRequireReceiver silently
		// drops any name with no receiver, and names not in the switch, "Null" among them, do
		// nothing.
		switch(at)
		{
		case "menu": SendMessage ("Show"+ menu,SendMessageOptions.DontRequireReceiver); break;
		case "levelsel": SendMessage ("Show"+levelsel,SendMessageOptions.DontRequireReceiver); break;
		case "levelcom": SendMessage("Show"+ levelcom,SendMessageOptions.DontRequireReceiver); break;
		case "levelfail": SendMessage("Show"+ levelfail,SendMessageOptions.DontRequireReceiver); break;
		case "levelpas": SendMessage("Show"+levelpas,SendMessageOptions.DontRequireReceiver);break;
		case "gamewin": SendMessage("Show"+gamewin,SendMessageOptions.DontRequireReceiver); break;
			
		case "upgradepage": SendMessage ("Show"+upgradepage,SendMessageOptions.DontRequireReceiver); break;
		case "storepage": SendMessage ("Show"+storepage,SendMessageOptions.DontRequireReceiver); break;

		}
	}
	
	void c()
	{
           LoadChartBoost();
	}

    public void AddPushWoosh()
    {
        
        // The component is added once: OnTimeAdd is persisted as 1, so later calls skip it even
        // after a restart, and nothing happens before the saved Level reaches 3.
        if (PlayerPrefs.GetInt("Level") >= 3 && PlayerPrefs.GetInt("OnTimeAdd") <= 0)
        {
            this.gameObject.AddComponent<PushNotificationsAndroid>();
            PlayerPrefs.SetInt("OnTimeAdd", 1);
        }
    }

	void ad()
	{
		LoadAdmob();
	}
	
	void adc()
	{
		LoadAdColony();
	}
	
	void Showc()
	{
		// Time left equals the cooldown minus the time since the last show. With timeToC 10 and a
		// last show at 50, a call at 57 leaves 3, so no ad shows; a call at 61 gives −1, so the ad
		// shows and the timer resets.
		currentTime  =timeToC-(Time.time-previousTimec);
		
		if(currentTime<=0)
		{
			ShowChartBoost();
			previousTimec=Time.time;
		}
	}

	void Showu()
	{
		currentTime  =timeToU-(Time.time-previousTimeu);
		
		if(currentTime<=0)
		{
			// With no JUnityAds in the scene the timer still resets, so the turn is used up
			// without an ad.
			if(FindObjectOfType<JUnityAds>())
			{
			FindObjectOfType<JUnityAds>().ShowAds();
			}
			previousTimeu=Time.time;
		}
	}
	
	void Showad()
	{
		// With timeToLoad 30 and previousTime 100, a call at 120 leaves 10 and shows nothing,
		// while a call at 131 shows the ad.
		currentTime  =timeToLoad-(Time.time-previousTime);
		if(currentTime<=0)
		{
			ShowAdmob();
			
			previousTime=Time.time;
		}
	}
	
	void Showadc()
	{
		if(shouldShowAdcolony=="true")
		{
			// This countdown uses the same previousTime as Showad, so a Showad at t=100 holds off
			// Showadc until 100 + timeToLoadAdc, and the reverse holds too.
			currentTime  =timeToLoadAdc-(Time.time-previousTime);
			
			if(currentTime<=0)
			{
				ShowAdColony();
				previousTime=Time.time;
			}
		}
	}
	#region GOOGLE
	
	public void CreateFullAdmob()
	{
		// CreateFullAdmob and LoadAdmob make the same load call; ShowAdmob displays whatever
		// interstitial was loaded.
		jgoogleDll.LoadInterstitialAd();
	}
	
	public void LoadAdmob()
	{
		jgoogleDll.LoadInterstitialAd();
	}
	
	void ShowAdmob()
	{
		jgoogleDll.ShowInterstitialAd();
	}
	#endregion
	#region ChartBoost
	void LoadChartBoost()
	{
		jChartBoost.CacheChartBoost();
	}
	
	void ShowChartBoost()
	{
		Debug.Log("Show  C ");
		// This resets the shared previousTime, not previousTimec, so a show from here also delays
		// the next Showad and Showadc, while Showc resets previousTimec itself.
		previousTime=Time.time;
		jChartBoost.ShowChartBoost();
	}
	#endregion
	
	#region AdColony
	
	void LoadAdColony()
	{
	}
	
	void ShowAdColony()
	{
	}
	#endregion
	
	//Banner Control 
	public void CreateBanner()
	{
		jgoogleDll.CreateBannerUpperCneter();
	}
	
	public void HideBanner()
	{
		// Only ShowBanner checks the purchase flag; hiding always goes through.
		jgoogleDll.B1Hide();
	}
	
	public void ShowBanner()
	{
		if(isNoAdsPurchased())
			return;
		jgoogleDll.B1Show();
	}


	public void OpenMoreGame()
	{
	}

	//JGPlus Call

	public void ShowGPlus()
	{
		// Unity's bool test on a component also treats a destroyed component as missing.
		if(jGplusCaller)
		{
			jGplusCaller.ShoweButtons();
		}
	}

	public void HideGPlus()
	{
		if(jGplusCaller)
		{
			jGplusCaller.HideButtons();
		}
	}

	public void ToastMsg(string msg)
	{
		jNotificationNative.ToastMsg(msg);
	}
}
