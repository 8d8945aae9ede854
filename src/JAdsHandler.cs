/*
 * Runs a full-screen overlay of in-house panels (big ad, small banner, exit page and more-games
 * list) on its own canvas and camera. Each Show method checks its readiness and switch flags,
 * saves the social buttons' state, and hides everything with HideAllToShow. It then turns on one
 * panel, the canvas and the camera. HideAll closes them all and restores the social buttons if
 * they were showing before. isShowing marks a panel as open and clears 0.25 s after HideAll.
 */
using UnityEngine;

public class JAdsHandler : MonoBehaviour 
{
	BigAd2017 _bigAd2017;
	SmallAd2017 _smallAd2017;
	MoreGame2017 _moreGame2017;
	JGplusCaller _jGPlus;
	
	public static JAdsHandler instance;
	
	public Canvas canvas_Ads;
	[HideInInspector] public bool isShowing=false;
	
	/// <summary>
	/// A value of zero disables the banner panel or the exit page; any other value lets them show
	/// once they are ready.
	/// </summary>
	[HideInInspector] public int showBanner;
	[HideInInspector] public int showExit;
	
	public GameObject exitPage;
	public GameObject bigAd;
	public GameObject smallAd;
	
	public GameObject camera_Ads;
	public GameObject[] moreGameContent;
	
	/// <summary>
	/// Holds the buttons' state from before the first panel opened; empty means nothing is saved.
	/// </summary>
	string JPlusState;
	
	/// <summary>
	/// When this is zero, ShowMoreGame opens the external store page instead of the panel.
	/// </summary>
	[HideInInspector]public int showMoreGames;
	
	public string closeUrl;
	public int noOfTimeClose=0;
	
	void Awake()
	{
		instance=this;
		_bigAd2017 = GetComponent<BigAd2017>();
		_smallAd2017 = GetComponent<SmallAd2017>();
		_jGPlus = GetComponent<JGplusCaller>();
		_moreGame2017 = GetComponent<MoreGame2017>();
	}
	
	void Start () 
	{
	}
	
	/// <summary>
	/// Saves whether the social buttons show before a panel hides them; a saved "Show" is kept
	/// when a panel opens over another that hid them.
	/// </summary>
	void SaveJPlusState()
	{
		if(JPlusState != "Show")
			JPlusState = _jGPlus.state;
	}
	
	void CheckJPlusState()
	{
		if(JPlusState == "Show")
		{
			_jGPlus.ShoweButtons();
		}
		
		// Clearing the state lets the next panel save a fresh one.
		JPlusState = string.Empty;
	}
	
	#region Handle Ad
	void HideGPlus()
	{
		_jGPlus.HideButtons();
	}
	
	public void ShowExitPage()
	{
		if(!_moreGame2017.isExitPicReady || showExit==0)
		{
			return;
		}
		
		// This must run before HideAllToShow: that call hides the buttons, which would change the
		// state read here, and then HideAll would not restore them.
		SaveJPlusState();
		
		HideAllToShow();
		exitPage.SetActive(true);
		canvas_Ads.enabled=true;
		camera_Ads.SetActive(true);
		isShowing=true;
	}
	
	void HideBanner()
	{
		if(JAdController.instance)
		{
			JAdController.instance.HideBanner();
		}
	}
	
	public void ShowCBigAds()
	{
		if(!_bigAd2017.canShow)
		{
			return;
		}
		if(JAdController.isNoAdsPurchased())
			return;
		SaveJPlusState();
		
		HideAllToShow();
		_bigAd2017.ShowBigAd();
		bigAd.SetActive(true);
		canvas_Ads.enabled=true;
		camera_Ads.SetActive(true);
		isShowing=true;
	}
	
	public void HideAll()
	{
		CheckJPlusState();
		
		HideMoreGame();
		smallAd.SetActive(false);
		_smallAd2017.DeTween();
		bigAd.SetActive(false);
		exitPage.SetActive(false);
		camera_Ads.SetActive(false);
		canvas_Ads.enabled=false;
		
		// The delay keeps isShowing true for a quarter second after closing; the banner hidden on
		// open is not shown again here.
		Invoke("ResetIsShowing",0.25f);
	}
	
	void ResetIsShowing()
	{
		isShowing=false;
	}
	
	public void HideAllToShow()
	{
		HideBanner();
		
		HideMoreGame();
		smallAd.SetActive(false);
		bigAd.SetActive(false);
		exitPage.SetActive(false);
		camera_Ads.SetActive(false);
		canvas_Ads.enabled = false;
		HideGPlus();
	}
	
	public void HideMoreGame()
	{
		for(int i=0;i<moreGameContent.Length;i++)
		{
			moreGameContent[i].SetActive(false);
		}
	}
	
	public void ShowMoreGame()
	{
		if(!_moreGame2017.isMoreGameReady || showMoreGames==0)
		{
			// When the panel isn't ready or is switched off, the store page opens in the browser
			// instead.
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Tap+Games+Guru");
			return;
		}
		
		SaveJPlusState();
		
		HideAllToShow();
		
		for(int i=0;i<moreGameContent.Length;i++)
		{
			moreGameContent[i].SetActive(true);
		}
		
		canvas_Ads.enabled=true;
		camera_Ads.SetActive(true);
		isShowing=true;
	}
	
	public void ShowCBannerAds()
	{
		if(!_smallAd2017.canShow || showBanner==0)
		{
			return;
		}
		if(JAdController.isNoAdsPurchased())
			return;
		SaveJPlusState();
		
		HideAllToShow();
		smallAd.SetActive(true);
		canvas_Ads.enabled=true;
		// Unlike the other panels, the small banner leaves isShowing unchanged.
		camera_Ads.SetActive(true);
	}
	
	public void OnCloseBigAd()
	{
		// The first close press while canclickable is set opens closeUrl and leaves the ad up;
		// once noOfTimeClose reaches 1, each press closes all panels.
		if(noOfTimeClose<1 && _bigAd2017.canclickable)
		{
			noOfTimeClose++;
			OpenUrl(closeUrl);
		}
		else
		{
			HideAll();
		}
	}
	
	void OpenUrl(string _url)
	{
		Application.OpenURL(_url);
	}
	#endregion
	
	#region Small Ad Setting
	public void ChangePositionOfCBanner(string type)
	{
		switch (type)
		{
		// "Fail" and "Com" set the same anchored position, and any other value leaves it
		// unchanged.
		case "Fail":
			_smallAd2017.adPic.GetComponent<RectTransform>().anchoredPosition=new Vector3(-126,87,0);
			break;
		case "Com":
			_smallAd2017.adPic.GetComponent<RectTransform>().anchoredPosition=new Vector3(-126,87,0);
			break;
		}
	}
	#endregion
}
