// Stand-ins for the sign-in, social, device and analytics services that can't be had here: Google
// Play Games (JGameServices), the native G+ button (JGplusCaller), the phone's notifications and
// toasts (JNotificationNative) and Google Analytics (JGoogleAnalytics). Each prints what it does.
using UnityEngine;

public class JGameServices : MonoBehaviour
{
	public static JGameServices instance;
	bool connected;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Signs the player in and tells the menu, when there is one.
	/// </summary>
	public void SignIn()
	{
		connected = true;
		Debug.Log("Google Play Games: signed in");
		MenuMonster menu = FindObjectOfType<MenuMonster>();
		if (menu)
			menu.CallBackSignInGoogle();
	}

	public void SignOut()
	{
		connected = false;
		Debug.Log("Google Play Games: signed out");
	}

	public bool isAlreadyConnected()
	{
		return connected;
	}

	public void showLeaderBoard()
	{
		Debug.Log("Google Play Games: leaderboard shown");
	}

	public void showAchievementsUI()
	{
		Debug.Log("Google Play Games: achievements shown");
	}
}

public class JGplusCaller : MonoBehaviour
{
	/// <summary>"Show" or "Hide", as the buttons are.</summary>
	public string state = "Hide";

	public void CreateGPlusButton(int x, int y)
	{
		Debug.Log("G+ button placed at " + x + ", " + y);
	}

	public void ChangePositionToDefault()
	{
		Debug.Log("G+ buttons at their default place");
	}

	public void ChangePositionToLeft()
	{
		Debug.Log("G+ buttons on the left");
	}

	public void ShoweButtons()
	{
		state = "Show";
		Debug.Log("G+ buttons shown");
	}

	public void HideButtons()
	{
		state = "Hide";
		Debug.Log("G+ buttons hidden");
	}
}

public class JNotificationNative : MonoBehaviour
{
	public static JNotificationNative instance;

	void Awake()
	{
		instance = this;
	}

	public void SetLocalNotification()
	{
		Debug.Log("Notification: local notification set");
	}

	public void ToastMsg(string msg)
	{
		Debug.Log("Toast: " + msg);
	}
}

public class JGoogleAnalytics : MonoBehaviour
{
	public void SendView(string view)
	{
		Debug.Log("Analytics: view " + view);
	}

	public void SetKey(string key, string value)
	{
		Debug.Log("Analytics: " + key + " = " + value);
	}

	public void SendEvent(string category, string action, string label)
	{
		Debug.Log("Analytics: event " + category + " " + action + " " + label);
	}
}
