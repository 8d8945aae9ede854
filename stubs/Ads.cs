// Stand-ins for the ad and push services that can't be had here: AdMob (JGoogleDll), ChartBoost
// (ChartboostExample), Unity Ads (JUnityAds) and the push service (PushNotificationsAndroid). Each
// prints what it does instead of showing an ad.
using UnityEngine;

public class JGoogleDll : MonoBehaviour
{
	bool interstitialLoaded;

	public void LoadInterstitialAd()
	{
		interstitialLoaded = true;
		Debug.Log("AdMob: interstitial loaded");
	}

	public void ShowInterstitialAd()
	{
		if (interstitialLoaded)
			Debug.Log("AdMob: interstitial shown");
	}

	public void CreateBannerUpperCneter()
	{
		Debug.Log("AdMob: banner created at the top centre");
	}

	public void B1Show()
	{
		Debug.Log("AdMob: banner shown");
	}

	public void B1Hide()
	{
		Debug.Log("AdMob: banner hidden");
	}
}

public class ChartboostExample : MonoBehaviour
{
	bool cached;

	public void CacheChartBoost()
	{
		cached = true;
		Debug.Log("ChartBoost: interstitial cached");
	}

	public void ShowChartBoost()
	{
		if (cached)
			Debug.Log("ChartBoost: interstitial shown");
	}
}

public class JUnityAds : MonoBehaviour
{
	public static JUnityAds instance;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Plays a rewarded video; once it has played, the menu, when there is one, is told.
	/// </summary>
	public void GiveRewards()
	{
		Debug.Log("Unity Ads: rewarded video played");
		MenuMonster menu = FindObjectOfType<MenuMonster>();
		if (menu)
			menu.OnCallBackVideo();
	}

	public void ShowAds()
	{
		Debug.Log("Unity Ads: video shown");
	}
}

public class PushNotificationsAndroid : MonoBehaviour
{
	void Start()
	{
		Debug.Log("Push: registered for push notifications");
	}
}
