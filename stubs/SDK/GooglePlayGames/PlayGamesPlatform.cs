// Stand-in for the Google Play Games plug-in (GooglePlayGames): the sign-in service. Authentication answers not signed
// in, so nobody is ever signed in here.
using System;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public static void Activate()
        {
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
