// Stand-ins for the in-house promo service (BigAd2017, SmallAd2017, MoreGame2017), which can't be
// had here: their content is ready once they have started, and they then switch JAdsHandler's
// panels on as the service's settings would.
using UnityEngine;

public class BigAd2017 : MonoBehaviour
{
	public static bool showInvalid;
	public bool canShow;
	public bool canclickable;

	void Start()
	{
		canShow = true;
		canclickable = true;
	}

	public void ShowBigAd()
	{
		Debug.Log("Promo: big ad shown");
	}
}

public class SmallAd2017 : MonoBehaviour
{
	public bool canShow;
	public GameObject adPic;

	void Start()
	{
		canShow = true;
		GetComponent<JAdsHandler>().showBanner = 1;
	}

	public void DeTween()
	{
		Debug.Log("Promo: small ad slides out");
	}
}

public class MoreGame2017 : MonoBehaviour
{
	public bool isExitPicReady;
	public bool isMoreGameReady;

	void Start()
	{
		isExitPicReady = true;
		isMoreGameReady = true;
		JAdsHandler handler = GetComponent<JAdsHandler>();
		handler.showExit = 1;
		handler.showMoreGames = 1;
	}
}
