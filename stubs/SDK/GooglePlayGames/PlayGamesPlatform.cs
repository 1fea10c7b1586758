// Stand-in for the Google Play Games plug-in (GooglePlayGames): the sign-in service. Authentication answers not signed
// in, so nobody is ever signed in here.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        // Makes this the platform behind Social.Active, as the plug-in does.
        public static void Activate()
        {
            Social.Active = Instance;
        }

        public void Authenticate(Action<bool, string> callback, bool silent)
        {
            callback(false, "Not signed in");
        }

        public bool IsAuthenticated()
        {
            return false;
        }

        public string GetUserId()
        {
            return string.Empty;
        }

        public void SignOut()
        {
        }
    }
}
