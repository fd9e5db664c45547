/*
 * Drives the Facebook SDK for login and link sharing, keeping progress messages in the Status and
 * LastResponse members it inherits. Start begins SDK initialisation. facebookloginExample and
 * facebookshareExample first check whether the SDK is initialised and logged in, and chain the
 * missing steps (Init, then login, then share) through callbacks, since each SDK call finishes
 * later rather than on return. Each login and share result is passed to the inherited
 * HandleResult.
 */
namespace Facebook.Unity.Example
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal sealed class FBExample : MenuBase
    {
		/// <summary>
		/// These four share fields feed both FB.ShareLink calls; the link and image are wrapped in
		/// new Uri objects at each call, so they must stay absolute URIs or the Uri constructor
		/// throws.
		/// </summary>
		private string shareLink ="https://play.google.com/store/apps/details?id=com.example.sumowrestling.champions";

		private string shareTitle =" Sumo Wrestling Games 2K18 - Real Stars Revolution";

		private string shareDescription ="Authentic SumoWrestling Moves ";

		private string shareImage= "https://images.example/sumo-share.png";
        protected override bool ShowBackButton()
        {
            return false;
        }

        // Use this for initialization
        void Start()
        {
            // Init is asynchronous: OnInitComplete runs once it finishes, and OnHideUnity runs
            // whenever the SDK pauses or resumes the game; Status only records that the call was
            // made.
            FB.Init(this.OnInitComplete, this.OnHideUnity);			            
			this.Status = "FB.Init() called with " + FB.AppId;
			
        }

        void Update()
        {
            if (FB.IsInitialized)
            {
               
            }

            if (FB.IsInitialized)
            {
               
            }
            
        }

        protected override void GetGui()
        {
           
        }

        #region Login/out

        private void CallFBLogin(FacebookDelegate<ILoginResult> onLogin = null)
        {
			// Only read permissions are requested here; publish_actions goes through the separate
			// LogInWithPublishPermissions call in CallFBLoginForPublish.
			List<string> PermissionsRequired = new List<string>();
			PermissionsRequired.Add("public_profile");
			PermissionsRequired.Add("email");
			PermissionsRequired.Add("user_friends");						
			// The callback (HandleResult unless given) receives the login outcome later, not on return.
			FB.LogInWithReadPermissions(PermissionsRequired, onLogin ?? this.HandleResult);
			
        }

        private void CallFBLoginForPublish()
        {
			List<string> PermissionsRequired = new List<string>();
			PermissionsRequired.Add("publish_actions");

			FB.LogInWithPublishPermissions(PermissionsRequired, this.HandleResult);
        }

        private void CallFBLogout()
        {
            FB.LogOut();
        }

        #endregion

        #region InitDelegate
        /// <summary>
        /// The Unity SDK calls this when the FBInit method has completed initialting and attempted to login
        /// </summary>
        private void OnInitComplete()
        {
            this.Status = "Success - Check log for details";
            this.LastResponse = "Success Response: OnInitComplete Called\n";
            string logMessage = string.Format(
                "OnInitCompleteCalled IsLoggedIn='{0}' IsInitialized='{1}'",
                FB.IsLoggedIn,
                FB.IsInitialized);
            if (AccessToken.CurrentAccessToken != null)
            {
               
            }
        }

        /// <summary>
        /// Unity calls this function when the game is paused or resumed.
        /// </summary>
        /// <param name="isGameShown">If set to <c>true</c> is game shown.</param>
        private void OnHideUnity(bool isGameShown)
        {
            this.Status = "Success - Check log for details";
            this.LastResponse = string.Format("Success Response: OnHideUnity Called {0}\n", isGameShown);
        }

		/// <summary>
		/// Login needs an initialised SDK, so when Init has not finished the login is deferred into
		/// the Init callback and runs after OnInitComplete has set Status.
		/// </summary>
		public void facebookloginExample()
		{
			if(FB.IsInitialized)
			{
				CallFBLogin();
				this.Status = "Login called";
			}
			else{
				FB.Init(delegate { this.OnInitComplete(); CallFBLogin(); }, this.OnHideUnity);			            
				this.Status = "FB.Init() called with " + FB.AppId;		
				this.Status = "Login called";
			}	
		}

		public void facebookshareExample()
		{
			// Three routes lead to the same share: when logged in it shares at once, when only
			// initialised it logs in first with ShareAfterLogin as the callback, and otherwise it
			// chains Init, then login, then share.
			if(FB.IsInitialized)
			{
				if(FB.IsLoggedIn)
				{
				FB.ShareLink(new Uri(shareLink),shareTitle, shareDescription,new Uri(shareImage), this.HandleResult );
				}else
				{
					CallFBLogin(this.ShareAfterLogin);
				}
			}
			else{
				FB.Init(delegate { this.OnInitComplete(); CallFBLogin(this.ShareAfterLogin); }, this.OnHideUnity);   
			}
		}

		/// <summary>
		/// Shares once the login that facebookshareExample asked for has answered.
		/// </summary>
		private void ShareAfterLogin(ILoginResult result)
		{
			// The login result goes through HandleResult first, so it is reported the same way as
			// the share result that follows.
			this.HandleResult(result);
			FB.ShareLink(new Uri(shareLink),shareTitle, shareDescription,new Uri(shareImage), this.HandleResult );
		}
        #endregion
    }
}
