// The start: does the host's part and no more. It builds the objects of the Menu and InGame scenes
// that the scripts expect (no engine scene files), registers the "ButtonClick" asset, runs the
// frame loop and turns typed lines into a player's actions.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	static void Main()
	{
		Boot();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			try
			{
				Command(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("can't do that: " + e.Message);
			}
		}
	}

	/// <summary>
	/// A fresh run: registers the scenes and the click sound, loads the Menu scene and lets a
	/// second pass.
	/// </summary>
	public static void Boot()
	{
		Engine.Reset();
		Engine.scenes["Menu"] = Menu;
		Engine.scenes["InGame"] = InGame;
		GameObject click = Engine.Asset(new GameObject("ButtonClick"));
		click.AddComponent<AudioSource>();
		Engine.assets["ButtonClick"] = click;
		Engine.Load("Menu");
		Engine.Advance(1);
	}

	/// <summary>
	/// One typed line (the README lists them; a blank one does nothing), then a second of game time.
	/// </summary>
	public static void Command(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w.Length > 0 ? w[0] : string.Empty)
		{
		case "":
			break;
		case "tap":
			Find(w[1]).SendMessage(w[2], w.Length < 4 ? null : int.TryParse(w[3], out int n) ? n : w[3]);
			break;
		case "key":
			Engine.keysDown.Add(Enum.Parse<KeyCode>(w[1]));
			Engine.Frame(0.05f);
			Engine.keysDown.Clear();
			break;
		case "wait":
			Engine.Advance(float.Parse(w[1], CultureInfo.InvariantCulture));
			break;
		case "focus":
			foreach (GameObject o in Engine.objects.ToArray())
				o.SendMessage("OnApplicationFocus", bool.Parse(w[1]), SendMessageOptions.DontRequireReceiver);
			break;
		case "trigger":
			Find(w[1]).SendMessage("OnTriggerEnter", Find(w[2]).GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
			break;
		case "collide":
			Find(w[1]).SendMessage("OnCollisionEnter", new Collision(Find(w[2])), SendMessageOptions.DontRequireReceiver);
			break;
		default:
			throw new ArgumentException("unknown command " + w[0]);
		}
		Engine.Advance(1);
	}

	public static GameObject Find(string name)
	{
		return Engine.objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);
	}

	/// <summary>
	/// The Ads object comes first, as if from an earlier scene, and only while none is kept.
	/// </summary>
	static void Menu()
	{
		if (!JAdController.instance)
		{
			GameObject ads = new GameObject("Ads");
			foreach (Type t in new[] { typeof(JAdController), typeof(JAdsHandler), typeof(JFacebook), typeof(JGoogleDll), typeof(JGoogleAnalytics), typeof(ChartboostExample), typeof(JGplusCaller), typeof(JNotificationNative), typeof(BigAd2017), typeof(SmallAd2017), typeof(MoreGame2017), typeof(JUnityAds), typeof(JGameServices) })
				Fill(ads.AddComponent(t));
			ads.GetComponent<JAdsHandler>().closeUrl = "market://details?id=com.example.promo";
			// The panels are the Ads object's children, kept with it.
			foreach (GameObject o in Engine.objects)
				UnityEngine.Object.DontDestroyOnLoad(o);
		}
		Fill(new GameObject("MenuMonster").AddComponent<MenuMonster>());
		GameObject music = new GameObject("MusicButton");
		music.AddComponent<Image>();
		Fill(music.AddComponent<MusicOnOff>());
		for (int i = 1; i <= 5; i++)
		{
			LevelButtons button = new GameObject("Level" + i).AddComponent<LevelButtons>();
			button.levelNo = i;
			button.lockObj = new GameObject("Level" + i + " lock");
		}
	}

	static void InGame()
	{
		GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
		Fill(manager);
		manager._vehicleDestructors = Enumerable.Range(0, 6).Select(i => Engine.Asset(new GameObject("Wreck" + i))).ToArray();
		GameObject vehicle = new GameObject("Vehicle");
		vehicle.AddComponent<vehicleController>();
		vehicle.AddComponent<Collider>();
		vehicle.transform.position = new Vector3(12, 0, 40);
		new GameObject("Hammer").AddComponent<OnHammerHit>();
		GameObject zone = new GameObject("CamZone");
		zone.AddComponent<OnCamChange>().changeTo = 1;
		zone.AddComponent<Collider>();
		Fill(new GameObject("VehicleCamera").AddComponent<cam>());
	}

	/// <summary>
	/// Fills each public field of a script with an object named after the field: a hidden page
	/// with an Animator, six of them for an array, a blank sprite, or a component on its own object.
	/// </summary>
	static void Fill(Component script)
	{
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			if (f.FieldType == typeof(GameObject))
				f.SetValue(script, Page(f.Name));
			else if (f.FieldType == typeof(GameObject[]))
				f.SetValue(script, Enumerable.Range(0, 6).Select(i => Page(f.Name + i)).ToArray());
			else if (f.FieldType == typeof(Sprite))
				f.SetValue(script, new Sprite { name = f.Name });
			else if (f.FieldType.IsSubclassOf(typeof(Component)))
				f.SetValue(script, new GameObject(f.Name).AddComponent(f.FieldType));
		}
	}

	static GameObject Page(string name)
	{
		GameObject page = new GameObject(name);
		page.AddComponent<Animator>();
		page.AddComponent<RectTransform>();
		page.SetActive(false);
		return page;
	}
}
