// Stand-in for Facebook's SDK for Unity (a sign-in service that can't be had here): the members
// that JFacebook calls. Logging in signs a local player in; its login and share dialogs hide the
// game while open and close on the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result);

	public interface ILoginResult { }

	public interface IShareResult
	{
		bool Cancelled { get; }
		string Error { get; }
		string PostId { get; }
	}

	class Result : ILoginResult, IShareResult
	{
		public bool Cancelled { get { return false; } }
		public string Error { get { return null; } }
		public string PostId { get { return null; } }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; private set; }
		public string UserId { get; private set; }
		public IEnumerable<string> Permissions { get; private set; }

		internal static void Set(string userId, IEnumerable<string> permissions)
		{
			CurrentAccessToken = userId == null ? null : new AccessToken { UserId = userId, Permissions = new List<string>(permissions) };
		}
	}

	public static class FB
	{
		static HideUnityDelegate onHideUnity;

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHide)
		{
			onHideUnity = onHide;
			IsInitialized = true;
			Debug.Log("Facebook: initialised");
			onInitComplete();
		}

		public static void ActivateApp()
		{
			Debug.Log("Facebook: app activated");
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			Dialog("login", () =>
			{
				AccessToken.Set(Environment.UserName, permissions);
				Debug.Log("Facebook: signed in");
				callback(new Result());
			});
		}

		public static void LogOut()
		{
			AccessToken.Set(null, null);
			Debug.Log("Facebook: signed out");
		}

		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
		{
			Dialog("share", () =>
			{
				Debug.Log("Facebook: shared " + contentURL);
				callback(new Result());
			});
		}

		/// <summary>
		/// The game is hidden while the dialog is open; on the next frame it is shown again, then
		/// the dialog's result comes.
		/// </summary>
		static void Dialog(string name, Action close)
		{
			Debug.Log("Facebook: " + name + " dialog open");
			onHideUnity(false);
			Engine.Run(null, Closing(close));
		}

		static IEnumerator Closing(Action close)
		{
			yield return null;
			onHideUnity(true);
			close();
		}
	}
}
