// Stand-in for the Facebook SDK and its example menu: no network is reached; it answers as a user
// who approves every request.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		string RawResult { get; }
	}

	public interface ILoginResult : IResult
	{
	}

	public interface IShareResult : IResult
	{
	}

	class Result : ILoginResult, IShareResult
	{
		public string RawResult { get; set; }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }
		public IEnumerable<string> Permissions { get; internal set; }
	}

	public static class FB
	{
		public static string AppId => "stand-in";
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
		{
			IsInitialized = true;
			onInitComplete?.Invoke();
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) => LogIn(permissions, callback);
		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) => LogIn(permissions, callback);

		static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			AccessToken.CurrentAccessToken = new AccessToken { Permissions = permissions };
			callback?.Invoke(new Result { RawResult = "login granted: " + string.Join(", ", permissions) });
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
		}

		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
		{
			callback?.Invoke(new Result { RawResult = "shared " + contentURL + " as \"" + contentTitle + "\"" });
		}
	}
}

namespace Facebook.Unity.Example
{
	/// <summary>The example menu's base: shows a status and the last response.</summary>
	public abstract class MenuBase : MonoBehaviour
	{
		public string Status { get; protected set; }
		public string LastResponse { get; protected set; }

		protected abstract bool ShowBackButton();
		protected abstract void GetGui();

		protected void HandleResult(IResult result)
		{
			LastResponse = result.RawResult;
			Debug.Log(LastResponse);
		}
	}
}
