/*
 * Drives the main menu scene as a page state machine keyed by the currentPage string (Menu, Exit,
 * Settings, Store, LevelSelection, PlayerSelection). Each page has a Tween method that animates it
 * in and a DeTween method that animates it out. A transition detweens the old page and Invokes the
 * next Tween by name 0.25 s later, and OnBack walks the same graph in reverse. Most button
 * handlers first pass IsClickable, a shared 0.35 s debounce that also plays the click sound.
 * Vehicle browsing, purchases and sign-in unlocks all refresh the vehicle panel through
 * CheckPlayerDetail, while ad rewards are routed by a rewardType string set before the ad and read
 * in OnCallBackVideo.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuMonster : MonoBehaviour
  {
      /// <summary>
      /// Set in Awake so other components, such as the music toggle, can reach this menu; it holds
      /// the most recently awoken instance.
      /// </summary>
      public static MenuMonster instance;
      /// <summary>
      /// Page name that OnBack switches on; only the exact strings used in this class match a case
      /// there.
      /// </summary>
      private string currentPage = "Menu";
      public AudioSource bgMusic;
      public Text cashText;

      public Camera playerCam;
      /// <summary>
      /// Set before an ad or external link is opened and read when the result comes back in
      /// OnCallBackVideo or OnApplicationFocus; an empty value matches no reward case.
      /// </summary>
      private string rewardType;

      public GameObject title;
      public GameObject currencyPanel;
      public GameObject bottomPanel_Menu;
      public GameObject tapToPlay;
      public GameObject backBtn;

      public GameObject fade_Settings;
      public GameObject panelT_Setttings;

      public Sprite sprite_signInGoogle, sprite_signOutGoogle;
      public Image image_signInGoogle;

      public GameObject fade_Store;
      public GameObject panelT_Store;
      public GameObject bottomPanel_Store;
      public GameObject title_Store;

      public GameObject bottomPanel_LS;
      public GameObject scrollview_LS;
      public GameObject title_LS;
      public RectTransform contentScorller;
      /// <summary>
      /// Page that was showing when the store opened; OnBack from the store returns to it and then
      /// overwrites it with "Store".
      /// </summary>
      private string lastPage;

	public GameObject exitPage;

	/// <summary>
	/// Per-vehicle tables indexed by currentPlayerIndex, which stays within 1..5, so entry 0 is not
	/// read here; for example index 4 shows price 3000, top speed 78 and bars filled to 0.8, 0.65
	/// and 0.6.
	/// </summary>
	int[] price=new int[]{0,0,1000,2000,3000,4000,5000};
	float[] speed=new float[]{0,0.4f,0.6f,0.75f,0.8f,0.9f};
	float[] brake=new float[]{0,0.9f,0.7f,0.5f,0.65f,0.8f};
	float[] handling=new float[]{0,0.6f,0.4f,0.8f,0.6f,0.7f};
	float[] topSpeed=new float[]{0,50,60,75,78,40};

	public Text priceText;
	public Text topSpeedTxt;
	public Image speedBar,brakeBar,handlingBar;
	public GameObject[] players;
	public GameObject nextPlayerButton,prePlayerButton;
	public GameObject buyButton_PS,playButton_PS,signInWithGoogle,signInWithFacebook;

	/// <summary>
	/// Element 0 is the camera pose used outside player selection; elements 1..5 give one pose per
	/// vehicle.
	/// </summary>
	public GameObject[] camPos;

	public GameObject playerFeatrue_PS,next_PS,pre_PS,playT_PS,title_PS;

	/// <summary>
	/// Starts at 1; OnNextPlayer and OnPrePlayer keep it within 1..5.
	/// </summary>
	private int currentPlayerIndex=1;

	/// <summary>
	/// Locked level last tapped, kept so the "Level" reward in OnCallBackVideo unlocks that level.
	/// </summary>
	private int currentLevelClicked;

	public GameObject loadingObj;

	/// <summary>
	/// Time.time of the last accepted click, compared in IsClickable.
	/// </summary>
	private float currentClickTime;

	public GameObject page_fadeObj;

	public GameObject page_SuccessfullyUnlockPlayer,page_Insufficient,page_levelisLock,page_successfullyGetCurrency,page_successfullyUnlockLevel;

	public GameObject invalidObj,nonInvalidObj;

	/// <summary>
	/// Time.time when OnFacebookLike opened the link, compared in OnApplicationFocus.
	/// </summary>
	private float applicationOutTime;

	/// <summary>
	/// Count of rewarded-video callbacks toward a Coins1000 or Coins2000 payout; both share it, and
	/// it resets to 0 on payout.
	/// </summary>
	private int watchedIndex;

	private JGoogleAnalytics jGoogleAnalytics;

	/// <summary>
	/// Static, so its value survives reloads of this scene within one run; ShowAdvanceAd reads and
	/// increments it.
	/// </summary>
	public static int countSBig;


    /// <summary>
    /// Awake runs before any Start, so instance is set before other objects' Start methods look it
    /// up, and the music state is applied before the first frame.
    /// </summary>
    void Awake(){
		instance=this;
        CheckBgMusic();
  
    }

    /// <summary>
    /// Enables the background AudioSource unless the saved "Music" value is exactly "Off"; a
    /// missing key reads as empty and leaves music on.
    /// </summary>
    public void CheckBgMusic()
    {    
    	if (PlayerPrefs.GetString ("Music") == "Off")
        {
            bgMusic.enabled = false;
        }
        else
        {
            bgMusic.enabled = true;
        }
    }


	/// <summary>
	/// Shows the big ad only on the first menu visit of the run, hides banner and GPlus, then picks
	/// the first page: a "Com" marker opens player selection directly and is reset so the next
	/// visit opens the menu.
	/// </summary>
	void Start(){
        if (countSBig == 0)
        {
            ShowAdvanceAd();
        }
        HideBanner();
        HideGPlus();
        LoadCanShowInvalid();


        if (GameData.GetComeFrom() == "Com")
        {
            Invoke("ShowGPlus", 1.5f);
            GameData.SetComeFrom("Menu");
            TweenPlayerSelection();
        }
        else
        {
            TweenMenu();
        }

		// Runs after the page is chosen so the camera and vehicle panel match currentPage; in the
		// "Com" case it repeats the call TweenPlayerSelection already made.
		CheckPlayerDetail ();
        UpdateCurrency();

	}

    void UpdateCurrency()
    {
        // The balance is read fresh each time, so callers run this after every change to the
        // coins.
        cashText.text = string.Empty + GameData.GetCoins();
    }

	void Update(){
		// The Escape key takes the same path as the on-screen back button, debounce included.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			OnBack ();
		}
	}


	#region MENU

	/// <summary>
	/// GPlus is shown 1.6 s later; the tap-to-play prompt appears only when the bottom panel's 0.85
	/// s tween completes and calls EnableTimeToPlay.
	/// </summary>
	void TweenMenu(){
        Invoke("ShowGPlus", 1.6f);
		currentPage ="Menu";
		Debug.Log ("Tween Menu");
		AnimateIn (title);
        iTween.MoveTo(bottomPanel_Menu.gameObject, iTween.Hash("y",0, "x", 0,"islocal",true, "time", 0.85f, "delay", 0, "easetype", iTween.EaseType.easeInExpo,"onComplete","EnableTimeToPlay","oncompletetarget",gameObject));
        // Moves the currency panel and back button to y 280, away from the y 0 where the other
        // pages place them.
        iTween.MoveTo(currencyPanel.gameObject, iTween.Hash("y", 280, "x", 0, "islocal", true, "time", 0.2f, "delay", 0f, "easetype", iTween.EaseType.easeInExpo));
        iTween.MoveTo(backBtn.gameObject, iTween.Hash("y", 280, "x", 0, "islocal", true, "time", 0.2f, "delay", 0f, "easetype", iTween.EaseType.easeInExpo));
     }


    /// <summary>
    /// Called by name from the iTween onComplete hash in TweenMenu, so renaming it silently breaks
    /// that callback.
    /// </summary>
    void EnableTimeToPlay()
    {
        tapToPlay.SetActive(true);
    }


	void DeTweenMenu(){
		AnimateOut (title);
        iTween.MoveTo(bottomPanel_Menu.gameObject, iTween.Hash("y", -258f, "x", 0, "islocal", true, "time", 0.2, "delay", 0, "easetype", iTween.EaseType.easeInExpo));
		// Deactivated at once so it cannot be tapped during the 0.25 s before the next page tweens
		// in.
		tapToPlay.SetActive (false);
	}

	public void OnTapToPlay(){

        if (!IsClickable())
            return;
            Debug.Log("ONTAPTOPLAY");
		DeTweenMenu ();
		// The 0.25 s delay lets the 0.2 s outgoing tweens finish before the next page slides in.
		Invoke ("TweenLevelSelection", 0.25f);
	}

	public void OnSettingsOpen(){
        if (!IsClickable())
            return;
		DeTweenMenu ();
		Invoke ("TweenSettings", 0.25f);
	}
	#endregion menu

	#region settings
	void TweenSettings(){

        // Refreshes the sign-in sprite on every visit, as the connection state is only read here
        // and in CallBackSignInGoogle.
        CheckSettingsSignButton();

		currentPage = "Settings";

        fade_Settings.SetActive(true);

        AnimateIn(panelT_Setttings);

        iTween.MoveTo(backBtn.gameObject, iTween.Hash("y", 0, "x", 0, "islocal", true, "time", 0.2f, "delay", 0f, "easetype", iTween.EaseType.easeInExpo));

	}

	void DeTweenSettings(){

		
        fade_Settings.SetActive(false);
        AnimateOut(panelT_Setttings);
	}


    /// <summary>
    /// Shows the sign-out sprite while connected; otherwise, including when JGameServices.instance
    /// is missing, the sign-in sprite.
    /// </summary>
    void CheckSettingsSignButton()
    {
        if (JGameServices.instance && JGameServices.instance.isAlreadyConnected())
        {
            image_signInGoogle.sprite = sprite_signOutGoogle;
        }
        else
        {
            image_signInGoogle.sprite = sprite_signInGoogle;
        }
    }

    /// <summary>
    /// Only starts sign-in or sign-out; the sprite is updated later through
    /// CheckSettingsSignButton, not here.
    /// </summary>
    public void OnSignInAtSettings()
    {
        if (JGameServices.instance)
        {
            if (JGameServices.instance.isAlreadyConnected())
            {
                JGameServices.instance.SignOut();
            }
            else
            {
                JGameServices.instance.SignIn();
            }
        }
    }

	#endregion setting

	#region store
	void TweenStore(){
        // Re-reads BigAd2017.showInvalid on every store visit, not only at Start.
        LoadCanShowInvalid();
        StartCoroutine(ShowAd("storepage",1.45f,1.65f));
		currentPage = "Store";

        fade_Store.SetActive(true);

        AnimateIn(panelT_Store);

        AnimateIn(title_Store);

        iTween.MoveTo(bottomPanel_Store.gameObject, iTween.Hash("y",0, "x", 0,"islocal",true, "time", 0.35, "delay", 0, "easetype", iTween.EaseType.easeInExpo));
    }

	void DeTweenStore(){

		
		

        fade_Store.SetActive(false);
        AnimateOut(panelT_Store);

        AnimateOut(title_Store);

        iTween.MoveTo(bottomPanel_Store.gameObject, iTween.Hash("y", -250, "x", 0, "islocal", true, "time", 0.2, "delay", 0, "easetype", iTween.EaseType.easeInExpo));

    }

	/// <summary>
	/// Saves the current page before the store replaces currentPage; only level and player
	/// selection are detweened here, so from any other page that page's elements stay in place
	/// under the store's fade.
	/// </summary>
	public void OnPlus(){
        if (!IsClickable())
            return;

		lastPage = currentPage;
		Invoke ("TweenStore", 0.25f);
		switch (lastPage) {
		case "LevelSelection":
			DeTweenLevelSelection ();
			break;
		case "PlayerSelection":
			DeTweenPlayerSelection ();
			break;
		}
	}
	#endregion store

	#region level Selection
	void TweenLevelSelection(){
        AnimateIn(title_LS);
        StartCoroutine(ShowAd("levelsel",1.45f,1.65f));
		// Scrolls so the current level's card is in view: each level takes 400 units, so level 3
		// puts the content at x -800.
		contentScorller.anchoredPosition=new Vector2(((GameData.GetLevel()-1)*-400),0);

        currentPage = "LevelSelection";

		iTween.MoveTo(bottomPanel_LS.gameObject, iTween.Hash("y",0, "x", 0,"islocal",true, "time", 0.85f, "delay", 0, "easetype", iTween.EaseType.easeInExpo));
		iTween.MoveTo(currencyPanel.gameObject, iTween.Hash("y",0, "x", 0,"islocal",true, "time", 0.85f,"delay",0.2f, "easetype", iTween.EaseType.easeInExpo));
		iTween.MoveTo(backBtn.gameObject, iTween.Hash("y",0, "x", 0,"islocal",true, "time", 0.85f,"delay",0.2f, "easetype", iTween.EaseType.easeInExpo));
		iTween.MoveTo(scrollview_LS.gameObject, iTween.Hash("x",0,"islocal",true, "time", 0.85f, "delay", 0, "easetype", iTween.EaseType.easeInExpo));
    }

	void DeTweenLevelSelection(){
        AnimateOut(title_LS);
        // Resets the scroll content to x 0 and slides the scroll view out to x 3109 while the
        // bottom panel drops to y -258.
        iTween.MoveTo(contentScorller.gameObject, iTween.Hash("x",0,"y",0,"islocal",true, "time", 0.85f, "delay", 0, "easetype", iTween.EaseType.easeInExpo));
		iTween.MoveTo(bottomPanel_LS.gameObject, iTween.Hash("y",-258,"x", 0, "islocal",true, "time", 0.2f, "delay", 0, "easetype", iTween.EaseType.easeInExpo));
        iTween.MoveTo(scrollview_LS.gameObject, iTween.Hash("x", 3109, "islocal", true, "time", 0.15f, "delay", 0, "easetype", iTween.EaseType.easeInExpo));
    }

	#endregion levelSelection


	public void ExitGame(){
		Application.Quit ();
	}


    /// <summary>
    /// Same effect as the Menu case of OnBack, but with no debounce and without setting currentPage
    /// to "Exit".
    /// </summary>
    public void ShowExit()
    {
        exitPage.SetActive(true);
        if (JAdsHandler.instance)
        {
            JAdsHandler.instance.ShowExitPage();
        }        
    }

    public void HideExit()
    {
        if (!IsClickable())
            return;
        exitPage.SetActive(false);
        if (JAdsHandler.instance)
        {
            JAdsHandler.instance.HideAll();
        }
        currentPage = "Menu";
    }
    

	/// <summary>
	/// A page string with no case does nothing. From the store, level and player selection are
	/// tweened straight back in with no delay, and their Tween sets currentPage; for any other
	/// saved page only currentPage is restored.
	/// </summary>
	public void OnBack(){

        if (!IsClickable())
            return;
		switch (currentPage) {
		case "Exit":
            exitPage.SetActive(false);
            if (JAdsHandler.instance)
            {
                JAdsHandler.instance.HideAll();
            }
            currentPage = "Menu";
			break;
		case "Menu":
		    exitPage.SetActive(true);
            if (JAdsHandler.instance)
            {
                JAdsHandler.instance.ShowExitPage();
            }
            currentPage = "Exit";
			break;
		case "LevelSelection":
			DeTweenLevelSelection ();
			Invoke ("TweenMenu", 0.25f);
			break;
		case "PlayerSelection":			
			DeTweenPlayerSelection ();
			Invoke ("TweenLevelSelection", 0.25f);
			break;
		case "Settings":
			DeTweenSettings ();
			Invoke ("TweenMenu", 0.25f);
			break;
		case "Store":
			DeTweenStore ();
			switch (lastPage) {
			case "LevelSelection":
				TweenLevelSelection ();
				break;
			case "PlayerSelection":
				TweenPlayerSelection ();
				break;
			default:
				// The store opened on top of this page, which is current again.
				currentPage = lastPage;
				break;
			}
			lastPage = "Store";
			break;
		}
	}

	public void OnNextPlayer(){

        if (!IsClickable())
            return;

		// Stops at 5, the highest vehicle index CheckPlayerDetail handles; extra taps change
		// nothing.
		if (currentPlayerIndex < 5) {
			currentPlayerIndex++;
			CheckPlayerDetail ();
		}

	}
	public void OnPrePlayer(){

        if (!IsClickable())
            return;

		if (currentPlayerIndex > 1) {
			currentPlayerIndex--;
			CheckPlayerDetail ();
		}
	}

	/// <summary>
	/// Rebuilds the vehicle panel for currentPlayerIndex: on player selection the camera flies to
	/// that vehicle's pose, elsewhere back to camPos[0], then labels, model and buttons are set.
	/// </summary>
	void CheckPlayerDetail(){

		if (currentPage == "PlayerSelection") {
            iTween.MoveTo(playerCam.gameObject, iTween.Hash("x",camPos[currentPlayerIndex].transform.position.x,"y",camPos[currentPlayerIndex].transform.position.y, "z",camPos[currentPlayerIndex].transform.position.z,"islocal",true, "time", 1f, "delay", 0, "easetype", iTween.EaseType.easeInBack));
            iTween.RotateTo(playerCam.gameObject, iTween.Hash("x", camPos[currentPlayerIndex].transform.eulerAngles.x, "y", camPos[currentPlayerIndex].transform.eulerAngles.y, "z", camPos[currentPlayerIndex].transform.eulerAngles.z, "islocal", true, "time",1f, "delay", 0, "easetype", iTween.EaseType.easeInBack));
		} else {
            iTween.MoveTo(playerCam.gameObject, iTween.Hash("x",camPos[0].transform.position.x,"y",camPos[0].transform.position.y,"z",camPos[0].transform.position.z,"islocal",true, "time", 1f, "delay", 0, "easetype", iTween.EaseType.easeInBack));
            iTween.RotateTo(playerCam.gameObject, iTween.Hash("x", camPos[0].transform.eulerAngles.x, "y", camPos[0].transform.eulerAngles.y, "z", camPos[0].transform.eulerAngles.z, "islocal", true,  "time", 1f, "delay",0,  "easetype", iTween.EaseType.easeInBack));
		}

		priceText.text=string.Empty+price[currentPlayerIndex];
		topSpeedTxt.text=string.Empty+topSpeed[currentPlayerIndex];
		speedBar.fillAmount=speed[currentPlayerIndex];
		brakeBar.fillAmount=brake[currentPlayerIndex];
		handlingBar.fillAmount=handling[currentPlayerIndex];

		// Hides every model from 1 to 5 except the current one, which is shown below; players[0]
		// is never touched.
		for(int k=1;k<6;k++){
			if (k != currentPlayerIndex)
				players[k].SetActive(false);
		}
		
		// All four action buttons are cleared first so that exactly one of them is turned on
		// below.
		buyButton_PS.SetActive (false);
		playButton_PS.SetActive (false);
        signInWithGoogle.SetActive(false);
        signInWithFacebook.SetActive(false);

        nextPlayerButton.SetActive(true);
        prePlayerButton.SetActive(true);

        if (currentPlayerIndex == 1)
            prePlayerButton.SetActive(false);

        if (currentPlayerIndex == 5)
            nextPlayerButton.SetActive(false);

        players[currentPlayerIndex].SetActive(true);

		// Unlocked vehicles get Play; locked vehicle 2 unlocks through JGameServices sign-in,
		// vehicle 3 through JFacebook sign-in, and the rest are bought with coins.
		if (GameData.IsVehicleUnlock (currentPlayerIndex)){
			playButton_PS.SetActive (true);
			
		}else{
            if (currentPlayerIndex == 2)
            {
                signInWithGoogle.SetActive(true);
            }
            else if (currentPlayerIndex == 3)
            {
                signInWithFacebook.SetActive(true);
            }
            else
            {
                buyButton_PS.SetActive(true);
            }
			
		}
	}

	/// <summary>
	/// Stores the vehicle number before leaving; LoadGame then loads the InGame scene about 0.93 s
	/// later.
	/// </summary>
	public void OnPlayAt_PS(){
        GameData.SetVehicleNo(currentPlayerIndex);
		DeTweenPlayerSelection ();
		StartCoroutine (LoadGame ());
	}

	public void OnPurchase(){
		// An equal balance is enough: with price 3000 and 3500 coins the balance drops to 500 and
		// the vehicle unlocks, while with 2999 only the insufficient page opens and nothing is
		// spent.
		if (GameData.GetCoins () >= price [currentPlayerIndex]) {
			GameData.SetCoins (GameData.GetCoins () - price [currentPlayerIndex]);
			GameData.UnLockVehicle (currentPlayerIndex);
			CheckPlayerDetail ();
			EnableObj(page_fadeObj);
			AnimateIn(page_SuccessfullyUnlockPlayer);            
            UpdateCurrency();
		}else{

			EnableObj(page_fadeObj);
			AnimateIn(page_Insufficient);
		}
	}

    /// <summary>
    /// Returns early when vehicle 3 is already unlocked, so the success page shows only on the
    /// first unlock.
    /// </summary>
    public void CallBackSignInFacebook()
    {
        if (GameData.IsVehicleUnlock(3))
            return;
        GameData.UnLockVehicle(3);
        AnimateIn(page_SuccessfullyUnlockPlayer);
        CheckPlayerDetail();
    }

    public void CallBackSignInGoogle()
    {
        // Runs before the early return, so the settings sprite refreshes even when vehicle 2 is
        // already unlocked.
        CheckSettingsSignButton();

        if (GameData.IsVehicleUnlock(2))
            return;
        GameData.UnLockVehicle(2);
        AnimateIn(page_SuccessfullyUnlockPlayer);
        CheckPlayerDetail();
    }

    /// <summary>
    /// Only starts sign-in; the unlock happens when CallBackSignInGoogle is called.
    /// </summary>
    public void OnSignToGoogleUnlock()
    {
        if (JGameServices.instance)
        {
            JGameServices.instance.SignIn();
        }
    }


    public void OnSignInFBToUnlock()
    {
        if (JFacebook.instance)
        {
            JFacebook.instance.SignIn();
        }
    }


	#region PlayerSelection
	void TweenPlayerSelection(){
        AnimateIn(title_PS);
        StartCoroutine(ShowAd("upgradepage", 1.45f, 1.65f));
        // Set before CheckPlayerDetail so the camera moves to the selected vehicle's pose rather
        // than camPos[0].
        currentPage = "PlayerSelection";
		CheckPlayerDetail ();


        AnimateIn(playerFeatrue_PS);

        iTween.MoveTo(currencyPanel.gameObject, iTween.Hash("y", 0, "x", 0, "islocal", true, "time", 0.85f, "delay", 0.2f, "easetype", iTween.EaseType.easeInExpo));
        iTween.MoveTo(backBtn.gameObject, iTween.Hash("y", 0, "x", 0, "islocal", true, "time", 0.85f, "delay", 0.2f, "easetype", iTween.EaseType.easeInExpo));
        iTween.MoveTo(next_PS.gameObject, iTween.Hash("y", 0, "x", 0, "islocal", true, "time", 0.45f, "delay", 0, "easetype", iTween.EaseType.easeInExpo));
        iTween.MoveTo(pre_PS.gameObject, iTween.Hash("y", 0, "x", 0, "islocal", true, "time", 0.45f, "delay", 0, "easetype", iTween.EaseType.easeInExpo));
        iTween.MoveTo(playT_PS.gameObject, iTween.Hash("y", 0, "x", 0, "islocal", true, "time", 0.85f, "delay", 0, "easetype", iTween.EaseType.easeInExpo));
	

    }

	void DeTweenPlayerSelection(){
        AnimateOut(title_PS);
        AnimateOut(playerFeatrue_PS);

        // Returns the camera to camPos[0] over 1 s, the same pose CheckPlayerDetail uses off this
        // page.
        iTween.MoveTo(playerCam.gameObject, iTween.Hash("x", camPos[0].transform.position.x, "y", camPos[0].transform.position.y, "z", camPos[0].transform.position.z, "islocal", true, "time", 1f, "delay", 0, "easetype", iTween.EaseType.easeInBack));
        iTween.RotateTo(playerCam.gameObject, iTween.Hash("x", camPos[0].transform.eulerAngles.x, "y", camPos[0].transform.eulerAngles.y, "z", camPos[0].transform.eulerAngles.z, "islocal", true, "time", 1f, "delay", 0, "easetype", iTween.EaseType.easeInBack));
        iTween.MoveTo(next_PS.gameObject, iTween.Hash("y", 0, "x", 500, "islocal", true, "time", 0.25f, "delay", 0, "easetype", iTween.EaseType.easeInExpo));
        iTween.MoveTo(pre_PS.gameObject, iTween.Hash("y", 0, "x", -500, "islocal", true, "time", 0.25f, "delay", 0, "easetype", iTween.EaseType.easeInExpo));
        iTween.MoveTo(playT_PS.gameObject, iTween.Hash("y", -258, "x", 0, "islocal", true, "time", 0.35f, "delay", 0, "easetype", iTween.EaseType.easeInExpo));
	}
	#endregion

	/// <summary>
	/// Only requests the ad; the unlock happens in the "Level" case of OnCallBackVideo, using
	/// currentLevelClicked.
	/// </summary>
	public void OnYesToUnlock(){
		AnimateOut(page_levelisLock);
		rewardType="Level";
        if (JUnityAds.instance)
        {
            JUnityAds.instance.GiveRewards();
        }
	}

	public void OnLevelSelection(int levelNo){
		// The lock check runs before the debounce, so a locked level opens the popup and records
		// the level without using or resetting the 0.35 s window.
		if (!GameData.IsLevelUnlock (levelNo)) {
			AnimateIn(page_levelisLock);
			EnableObj(page_fadeObj);

			currentLevelClicked=levelNo;
			return;
		}
        if (!IsClickable())
            return;

        // Saves the level before leaving, so TweenLevelSelection scrolls to it on the next visit.
        GameData.SetLevel(levelNo);
        DeTweenLevelSelection();
        Invoke("TweenPlayerSelection", 0.25f);
        

	}

	/// <summary>
	/// The first wait lets the player selection detween start; the loading object then shows for
	/// 0.68 s before the scene load.
	/// </summary>
	IEnumerator LoadGame(){
		yield return new WaitForSeconds (0.25f);
		loadingObj.SetActive (true);
		yield return new WaitForSeconds (0.68f);
		SceneManager.LoadScene ("InGame");
    }

    /// <summary>
    /// Requires an Animator on obj with "In" and "Out" triggers.
    /// </summary>
    public void AnimateIn(GameObject obj)
    {
        obj.GetComponent<Animator>().SetTrigger("In");
    }

    public void AnimateOut(GameObject obj)
    {
        obj.GetComponent<Animator>().SetTrigger("Out");
    }

	public void DisableObj(GameObject obj){
		obj.SetActive (false);
	}

	public void EnableObj(GameObject obj){
		obj.SetActive (true);
	}

    /// <summary>
    /// Example: after a click accepted at t=10.0, a click at 10.2 is rejected (10.2 &lt; 10.35) and
    /// plays no sound, and one at 10.4 is accepted and becomes the new reference. Because the field
    /// starts at 0, clicks in the first 0.35 s of the run are rejected.
    /// </summary>
    bool IsClickable()
    {
        if (Time.time >= (currentClickTime + 0.35f))
        {
            currentClickTime = Time.time;
            OnClick();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Does nothing when "Sound" is "Off"; otherwise spawns the ButtonClick prefab at the main
    /// camera and marks it DontDestroyOnLoad so it survives a scene load.
    /// </summary>
    void OnClick()
    {
        if (PlayerPrefs.GetString("Sound") == "Off")
            return;

        GameObject obj = (GameObject)Instantiate(Resources.Load("ButtonClick"));
        obj.transform.position = Camera.main.transform.position;
        DontDestroyOnLoad(obj);
    }

	/// <summary>
	/// Exactly one of invalidObj and nonInvalidObj is active after this call.
	/// </summary>
	void LoadCanShowInvalid(){
		if (BigAd2017.showInvalid) {	
			invalidObj.SetActive(true);
			nonInvalidObj.SetActive(false);
		} else {
			invalidObj.SetActive(false);
			nonInvalidObj.SetActive(true);
		}
	}

	#region call back and rewards
	/// <summary>
	/// This and OnWatchToGetCoinsYes both set "Coins", which pays 500 per callback.
	/// </summary>
	public void OnWatchToGetCoins(){
		rewardType = "Coins";
        if (JUnityAds.instance)
        {
            JUnityAds.instance.GiveRewards();
        }
	}

	public void OnWatchToGetCoinsYes(){
		AnimateOut(page_successfullyGetCurrency);
		rewardType = "Coins";
        if (JUnityAds.instance)
        {
            JUnityAds.instance.GiveRewards();
        }

	}

	/// <summary>
	/// Not paid by an ad callback: the reward is granted when focus returns, in OnApplicationFocus.
	/// </summary>
	public void OnFacebookLike(){
		rewardType = "Coins2000FB";
		applicationOutTime=Time.time;
		Application.OpenURL("https://social.example/game-page/");
	}

	void OnApplicationFocus(bool focus){
		// Pays only when focus returns more than 6 s after the link opened: leaving at t=20 and
		// returning at t=25 pays nothing and keeps rewardType, so a later focus after t=26 still
		// pays 2000.
		if (focus && rewardType=="Coins2000FB" && Time.time>(applicationOutTime+6)) {
			GameData.SetCoins(GameData.GetCoins()+2000);
			AnimateIn(page_successfullyGetCurrency);
			rewardType=string.Empty;
		}
	}

	public void On1000Coins(){
		rewardType="Coins1000";
        if (JUnityAds.instance)
        {
            JUnityAds.instance.GiveRewards();
        }
	}

	public void On2000Coins(){
		rewardType="Coins2000";
        if (JUnityAds.instance)
        {
            JUnityAds.instance.GiveRewards();
        }
	}

	/// <summary>
	/// Called when a rewarded video finishes; rewardType chooses the payout.
	/// </summary>
	public void OnCallBackVideo(){
		switch(rewardType){
		case "Level":
			GameData.UnlockLevel(currentLevelClicked);
			foreach(LevelButtons lvbtn in FindObjectsOfType<LevelButtons>()){
				lvbtn.CheckLock();
			}
			AnimateIn(page_successfullyUnlockLevel);
			break;
		case "Coins":
			GameData.SetCoins(GameData.GetCoins()+500);
            UpdateCurrency();
			AnimateIn(page_successfullyGetCurrency);
			rewardType=string.Empty;
			break;
		case "Coins1000":
			// Callbacks one to three raise watchedIndex to 3 and request another ad 1 s later; the
			// fourth pays 1000. Coins2000 needs six callbacks. The count rises even when
			// JNotificationNative.instance is missing and no further ad is requested.
			if(watchedIndex>=3){
				GameData.SetCoins(GameData.GetCoins()+1000);
				UpdateCurrency();
				rewardType=string.Empty;
				watchedIndex=0;
			}else{
                if (JNotificationNative.instance)
                {
                    JNotificationNative.instance.ToastMsg("Please Wait while getting video");
                    Invoke("ShowUnityReward", 1f);
                }
				watchedIndex++;
			}
			break;
		case "Coins2000":
			if(watchedIndex>=5){
				GameData.SetCoins(GameData.GetCoins()+2000);
				UpdateCurrency();
				rewardType=string.Empty;
				watchedIndex=0;
			}else{
                if (JNotificationNative.instance)
                {
                    JNotificationNative.instance.ToastMsg("Please Wait while getting video");
                    Invoke("ShowUnityReward", 1f);                  
                }
				watchedIndex++;
			}
			break;
		}
	}

    /// <summary>
    /// Called by name through Invoke in OnCallBackVideo.
    /// </summary>
    void ShowUnityReward()
    {
        if (JUnityAds.instance)
        {
            JUnityAds.instance.GiveRewards();
        }
    }

	#endregion

    #region advertisements
    public void OnMoreGame()
    {
        if (JAdsHandler.instance)
        {
            JAdsHandler.instance.ShowMoreGame();
        }        
    }

    void ShowCBigAd()
    {
        if (JAdsHandler.instance)
        {
            JAdsHandler.instance.ShowCBigAds();
        }        
    }
    #endregion
    #region googleServices

    public void OnLeaderBoard()
    {
        if (JGameServices.instance)
        {
            JGameServices.instance.showLeaderBoard();
        }        
    }

    public void OnAchievements()
    {
        if (JGameServices.instance)
        {
            JGameServices.instance.showAchievementsUI();
        }
    }
    #endregion

    #region share and payments
    public void OnShare()
    {
        if (JFacebook.instance)
        {
            JFacebook.instance.PostMsg();
        }
    }



    public void OnRateNormal()
    {
        Application.OpenURL("market://details?id=com.example.app");
    }
    #endregion

    #region Adv New OMG
    /// <summary>
    /// Shows the big ad when the count is 0 or at least 4, otherwise the menu ad after 0 to 0.45 s;
    /// Start only calls this while the count is 0.
    /// </summary>
    void ShowAdvanceAd()
    {
        if (countSBig == 0 || countSBig >= 4)
        {
            ShowCBigAd();
        }
        else
        {
           StartCoroutine(ShowAd("menu", 0, 0.45f));
        }
        countSBig++;
    }

    IEnumerator ShowAd(string at,float minDelay,float maxDelay)
    {
        // Waits a random delay between minDelay and maxDelay seconds, so the ad appears just after
        // the page animation.
        yield return new WaitForSeconds(Random.Range(minDelay, maxDelay));
        if (FindObjectOfType<JAdController>())
        {
            FindObjectOfType<JAdController>().ShowAd(at);
        }
    }
    
    /// <summary>
    /// Keeps the last JGoogleAnalytics found in the field, so a failed lookup reuses the earlier
    /// one; sends the level saved under "Level".
    /// </summary>
    void SendDataToGoogle()
    {
        if (FindObjectOfType<JGoogleAnalytics>())
        {
            jGoogleAnalytics = FindObjectOfType<JGoogleAnalytics>();
        }
        if (jGoogleAnalytics)
        {
            jGoogleAnalytics.SendView("Menu");
            jGoogleAnalytics.SetKey("SCREEN", "Menu");
            jGoogleAnalytics.SendEvent("Level", string.Empty + PlayerPrefs.GetInt("Level"), "At MENU");
        }
    }
    #endregion


    /// <summary>
    /// Called by name through Invoke from Start and TweenMenu.
    /// </summary>
    void ShowGPlus()
    {
        if (JAdController.instance)
        {
            JAdController.instance.ShowGPlus();
            JAdController.instance.ChangePositionToDefaultGplus();
        }
    }

    void HideGPlus()
    {
        if (JAdController.instance)
        {
            JAdController.instance.HideGPlus();
        }
    }

    void ShowBanner()
    {
        if (JAdController.instance)
        {
            JAdController.instance.ShowBanner();
        }
    }

    void HideBanner()
    {
        if (JAdController.instance)
        {
            JAdController.instance.HideBanner();
        }
    }
}
