/*
 * Drives the menu scene through Host's typed lines and checks the results in printed lines, saved
 * prefs, and the state, text or sprite of the objects that Host.Fill named after each script
 * field.
 */
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void MenuOpensWithTheBigAdAndComingBackFromTheGameOpensVehicleSelection()
	{
		Boot();
		Assert.Contains("title In", Engine.log);
		Assert.Equal("0", Find("cashText").GetComponent<Text>().text);
		Assert.Contains("AdMob: banner hidden", Engine.log);
		Assert.Equal("Hide", Find("Ads").GetComponent<JGplusCaller>().state);
		Assert.Contains("Promo: big ad shown", Engine.log);

		// Coming back with "Com" opens vehicle selection and resets the saved value to "Menu".
		GameData.SetComeFrom("Com");
		SceneManager.LoadScene("Menu");
		Lines("wait 0");
		Assert.Equal("title_PS In", Engine.log.Last(l => l.StartsWith("title")));
		Assert.Equal("Menu", GameData.GetComeFrom());
	}

	[Fact]
	public void PagesFlowToTheGameAndBackToTheExitDialogWithDebouncedClicks()
	{
		// From the main page, Escape opens the exit dialog; from the other pages, each Escape goes
		// back one page, as the title list shows.
		Boot("tap MenuMonster OnTapToPlay", "tap MenuMonster OnPlus", "key Escape", "tap MenuMonster OnLevelSelection 1", "key Escape", "key Escape", "key Escape");
		Assert.Equal(new[] { "title In", "title_LS In", "title_Store In", "title_LS In", "title_PS In", "title_LS In", "title In" },
			Engine.log.Where(l => l.StartsWith("title") && l.EndsWith(" In")));
		Assert.True(Find("exitPage").activeSelf);

		Lines("key Escape", "tap MenuMonster OnPlus", "key Escape", "key Escape");
		Assert.True(Find("exitPage").activeSelf);

		Lines("key Escape");
		// The two sends come with no frame between them, so only one click sound is made, yet both
		// taps are logged.
		int clicks = Count("ButtonClick(Clone) created");
		Find("MenuMonster").SendMessage("OnTapToPlay");
		Find("MenuMonster").SendMessage("OnTapToPlay");
		Assert.Equal(clicks + 1, Count("ButtonClick(Clone) created"));
		Assert.Equal(2, Count("ONTAPTOPLAY"));

		// "wait 0" lets a second pass before the next tap.
		Lines("wait 0", "tap MenuMonster OnLevelSelection 1", "tap MenuMonster OnPlayAt_PS");
		Assert.Contains("loadingObj shown", Engine.log);
		Assert.Contains("Scene InGame loaded", Engine.log);
	}

	[Fact]
	public void BrowsingShowsOnlyTheCurrentModelWithItsPriceAndButton()
	{
		Boot(ToVehicles);
		// Starting at 1, the models go 2, 3, 4, then back to 3. Model 3 is unlocked by Facebook
		// sign-in, and model 2, reached with the next OnPrePlayer, by Google sign-in.
		Lines("tap MenuMonster OnNextPlayer", "tap MenuMonster OnNextPlayer", "tap MenuMonster OnNextPlayer", "tap MenuMonster OnPrePlayer");
		Assert.Equal(new[] { "players3" }, Enumerable.Range(0, 6).Select(i => "players" + i).Where(n => Find(n).activeSelf));
		Assert.Equal("2000", Find("priceText").GetComponent<Text>().text);
		Assert.True(Find("signInWithFacebook").activeSelf);
		Assert.False(Find("playButton_PS").activeSelf);

		Lines("tap MenuMonster OnPrePlayer");
		Assert.True(Find("signInWithGoogle").activeSelf);
		Assert.False(Find("signInWithFacebook").activeSelf);
	}

	[Fact]
	public void BuyingAVehiclePaysAndUnlocksOrShowsInsufficientCoinsTakingNothing()
	{
		Boot(ToVehicles);
		// Model 4 costs 3000: 2500 is refused, and 3500 leaves 500.
		GameData.SetCoins(2500);
		Lines("tap MenuMonster OnNextPlayer", "tap MenuMonster OnNextPlayer", "tap MenuMonster OnNextPlayer", "tap MenuMonster OnPurchase");
		Assert.Contains("page_Insufficient In", Engine.log);
		Assert.Equal(2500, GameData.GetCoins());
		Assert.False(GameData.IsVehicleUnlock(4));

		GameData.SetCoins(3500);
		Lines("tap MenuMonster OnPurchase");
		Assert.Equal(500, GameData.GetCoins());
		Assert.True(GameData.IsVehicleUnlock(4));
		Assert.True(Find("playButton_PS").activeSelf);
		Assert.Equal("500", Find("cashText").GetComponent<Text>().text);
	}

	[Fact]
	public void SignInsUnlockTheirVehiclesAndTheSettingsButtonSignsGoogleInAndOut()
	{
		Boot("tap MenuMonster OnSignToGoogleUnlock", "tap MenuMonster OnSignInFBToUnlock");
		Assert.True(GameData.IsVehicleUnlock(2));
		Assert.True(GameData.IsVehicleUnlock(3));
		Assert.Equal("sprite_signOutGoogle", Find("image_signInGoogle").GetComponent<Image>().sprite.name);

		Lines("tap MenuMonster OnSignInAtSettings");
		Assert.Equal("Google Play Games: signed out", Engine.log.Last(l => l.StartsWith("Google")));
		Lines("tap MenuMonster OnSignInAtSettings");
		Assert.Equal("Google Play Games: signed in", Engine.log.Last(l => l.StartsWith("Google")));
	}

	[Fact]
	public void ALockedLevelOpensAfterAVideoAndEveryLevelButtonRefreshes()
	{
		// Only level 1 is open at first, so level 3 asks for a video.
		Boot("tap MenuMonster OnLevelSelection 3");
		Assert.Contains("page_levelisLock In", Engine.log);
		Assert.True(Find("Level3 lock").activeSelf);

		Lines("tap MenuMonster OnYesToUnlock");
		Assert.True(GameData.IsLevelUnlock(3));
		// Each level button rechecks its lock, so level 4 stays locked.
		Assert.False(Find("Level3 lock").activeSelf);
		Assert.True(Find("Level4 lock").activeSelf);
		Assert.Contains("page_successfullyUnlockLevel In", Engine.log);
	}

	[Fact]
	public void VideosPay500AtOnceAnd1000OnlyAfterFour()
	{
		// With one video for the 500 coins and four for the 1000, the count reaches 5.
		Boot("tap MenuMonster OnWatchToGetCoins");
		Assert.Equal(500, GameData.GetCoins());
		Assert.Equal("500", Find("cashText").GetComponent<Text>().text);

		Lines("tap MenuMonster On1000Coins");
		Assert.Equal(500, GameData.GetCoins());
		Assert.Contains("Toast: Please Wait while getting video", Engine.log);
		Lines("wait 3");
		Assert.Equal(1500, GameData.GetCoins());
		Assert.Equal(5, Count("Unity Ads: rewarded video played"));
	}

	[Fact]
	public void FacebookLikePays2000OnceOnComingBackMoreThanSixSecondsLater()
	{
		// Returning at once pays nothing.
		Boot("tap MenuMonster OnFacebookLike", "focus false", "focus true");
		Assert.Contains("Open URL https://social.example/game-page/", Engine.log);
		Assert.Equal(0, GameData.GetCoins());

		// Counting the second that Command adds after each line, this focus true comes 8 s after
		// the focus false, and the repeat pays nothing.
		Lines("wait 5", "focus true", "focus true");
		Assert.Equal(2000, GameData.GetCoins());
	}

	[Fact]
	public void SharingSignsInFirstOnlyWhenSignedOut()
	{
		Boot("tap Ads SignOut", "tap MenuMonster OnShare");
		Assert.InRange(Engine.log.IndexOf("Facebook: login dialog open"), 0, Engine.log.IndexOf("Facebook: share dialog open"));
		Assert.Contains("ShareLink success!", Engine.log);

		Lines("tap MenuMonster OnShare");
		Assert.Equal(1, Count("Facebook: login dialog open"));
		Assert.Equal(2, Count("ShareLink success!"));
	}

	[Fact]
	public void PromoPanelsCloseAsTheirRulesSay()
	{
		// The first close only opens the promo link; the second hides the panel without showing
		// the G+ buttons.
		Boot("tap Ads OnCloseBigAd");
		Assert.Contains("Open URL market://details?id=com.example.promo", Engine.log);
		Assert.True(Find("bigAd").activeSelf);
		int shown = Count("G+ buttons shown");
		Lines("tap Ads OnCloseBigAd");
		Assert.False(Find("bigAd").activeSelf);
		Assert.Equal(shown, Count("G+ buttons shown"));

		JGplusCaller gplus = Find("Ads").GetComponent<JGplusCaller>();
		Lines("key Escape");
		Assert.True(Find("exitPage").activeSelf);
		Assert.Equal("Hide", gplus.state);
		Lines("key Escape");
		Assert.Equal("Show", gplus.state);
	}

	[Fact]
	public void MusicButtonFlipsItsSpriteTheSettingAndTheMenuMusic()
	{
		Boot();
		Assert.Equal("On", PlayerPrefs.GetString("Music"));
		Lines("tap MusicButton SwitchMusic");
		Assert.Equal("Off", PlayerPrefs.GetString("Music"));
		Assert.Equal("OffTexture", Find("MusicButton").GetComponent<Image>().sprite.name);
		Assert.False(Find("bgMusic").GetComponent<AudioSource>().enabled);

		Lines("tap MusicButton SwitchMusic");
		Assert.Equal("onTexture", Find("MusicButton").GetComponent<Image>().sprite.name);
		Assert.True(Find("bgMusic").GetComponent<AudioSource>().enabled);
	}

	[Fact]
	public void FacebookStartsAndTheGameClockStopsWhileItsDialogIsOpen()
	{
		Boot();
		Assert.True(FB.IsInitialized);
		Assert.Contains("Facebook: app activated", Engine.log);

		Find("MenuMonster").SendMessage("OnSignInFBToUnlock");
		// While the login dialog is open, timeScale is 0, and the clock moves before coroutines
		// resume in a frame. So this frame adds no time even though the dialog closes in it and
		// restores timeScale to 1.
		Assert.Equal(0, Time.timeScale);
		float time = Time.time;
		Engine.Frame(0.05f);
		Assert.Equal(time, Time.time);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ExitGameQuits()
	{
		// Application.Quit sets Engine.quit, which also ends the input loop in Host.Main.
		Boot("tap MenuMonster ExitGame");
		Assert.True(Engine.quit);
	}
}
