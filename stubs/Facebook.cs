// Stand-in for the Facebook SDK and its example menu: no network is reached; it answers a frame
// later, as a user who approves every request, and refuses what comes before Init or login has
// answered.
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
		// The SDK's object in the scene: it keeps whether Init has answered and gives the answers.
		class Answers : MonoBehaviour
		{
			internal bool initialized;
			internal readonly List<Action> pending = new List<Action>();

			void Update()
			{
				var due = pending.ToArray();
				pending.Clear();
				foreach (var answer in due)
					answer();
			}
		}

		static Answers answers;

		static Answers Sdk => answers != null && Engine.objects.Contains(answers.gameObject) ? answers
			: answers = new GameObject("Facebook").AddComponent<Answers>();

		static void Later(Action answer) => Sdk.pending.Add(answer);

		/// <summary>
		/// Gives a fixed string here, where the SDK gives the app id from the project's Facebook
		/// settings.
		/// </summary>
		public static string AppId => "stand-in";
		public static bool IsInitialized => Sdk.initialized;
		public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
		{
			Later(() =>
			{
				Sdk.initialized = true;
				onInitComplete?.Invoke();
			});
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) => LogIn(permissions, callback);
		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) => LogIn(permissions, callback);

		static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			bool ready = IsInitialized;
			Later(() =>
			{
				if (ready)
					AccessToken.CurrentAccessToken = new AccessToken { Permissions = permissions };
				callback?.Invoke(new Result { RawResult = ready ? "login granted: " + string.Join(", ", permissions) : "login refused: Init has not answered" });
			});
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
		}

		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
		{
			bool ready = IsLoggedIn;
			Later(() => callback?.Invoke(new Result { RawResult = ready ? "shared " + contentURL + " as \"" + contentTitle + "\"" : "share refused: not logged in" }));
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
