using System;
using Facebook.Unity;
using PestelLib.SharedLogicClient;
using S;
using UnityDI;
using UnityEngine;

namespace FacebookIntegration
{
    /// <summary>
    /// Logs the player in and out of Facebook, invites friends and shares wins. A login that
    /// succeeds is handed to the shared logic (CommandFacebookLogin with the Facebook user id), then
    /// reported to the caller and through OnLogin.
    /// </summary>
    public class FacebookLogin : MonoBehaviour
    {
        private static readonly string[] ReadPermissions = { "public_profile", "user_friends" };
        private const string InviteMessage = "Come and fence with me!";

        [Dependency]
        private CommandProcessor _commandProcessor;

        public event Action OnLogin = () => { };

        public event Action OnLogout = () => { };

        private void Start()
        {
            ContainerHolder.Container.BuildUp(this);
            if (!FB.IsInitialized)
            {
                FB.Init();
            }
        }

        public void FBLogin(Action onSuccess, Action onFail)
        {
            if (!FB.IsInitialized)
            {
                FB.Init(() => FBLogin(onSuccess, onFail));
                return;
            }
            FB.LogInWithReadPermissions(ReadPermissions, result =>
            {
                if (!FB.IsLoggedIn || result.Cancelled || !string.IsNullOrEmpty(result.Error))
                {
                    onFail();
                    return;
                }
                _commandProcessor.ExecuteCommand(new CommandFacebookLogin { FacebookId = AccessToken.CurrentAccessToken.UserId });
                onSuccess();
                OnLogin();
            });
        }

        public void FBLogout()
        {
            FB.LogOut();
            OnLogout();
        }

        public void Invite(Action<IAppRequestResult> onResult)
        {
            FB.AppRequest(InviteMessage, callback: result => onResult(result));
        }

        /// <summary>The image is shared when it names a web address.</summary>
        public void Share(string caption, string description, string image)
        {
            Uri photo;
            Uri.TryCreate(image, UriKind.Absolute, out photo);
            FB.ShareLink(null, caption, description, photo);
        }
    }
}
