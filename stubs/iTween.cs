// Stand-in for iTween, a tweening library for Unity that no registry serves: the members that the
// menu calls. A tween sets the axes that its hash names once its delay and time have passed on the
// game clock, then sends its "oncomplete" message.
using System;
using System.Collections;
using UnityEngine;

public static class iTween
{
	public enum EaseType { easeInExpo, easeInBack }

	/// <summary>
	/// The name and value pairs, with names matched in any case, as "onComplete" is written.
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Engine.Run(target, Tween(target, args, false));
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Engine.Run(target, Tween(target, args, true));
	}

	static IEnumerator Tween(GameObject target, Hashtable args, bool rotate)
	{
		yield return new WaitForSeconds(Number(args, "delay") + Number(args, "time"));
		Transform t = target.transform;
		bool local = args.Contains("islocal") && (bool)args["islocal"];
		Vector3 v = rotate ? t.eulerAngles : local ? t.localPosition : t.position;
		v = new Vector3(Number(args, "x", v.x), Number(args, "y", v.y), Number(args, "z", v.z));
		if (rotate)
			t.eulerAngles = v;
		else if (local)
			t.localPosition = v;
		else
			t.position = v;
		if (args.Contains("oncomplete"))
			(args["oncompletetarget"] as GameObject ?? target).SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
	}

	static float Number(Hashtable args, string name, float otherwise = 0)
	{
		return args.Contains(name) ? Convert.ToSingle(args[name]) : otherwise;
	}
}
