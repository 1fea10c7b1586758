using Facebook.Unity;

namespace FacebookIntegration
{
    /// <summary>
    /// What the screens ask of the Facebook SDK: whether it is ready and whether the player is
    /// logged in.
    /// </summary>
    public static class FacebookWrapper
    {
        public static bool IsInitialized
        {
            get { return FB.IsInitialized; }
        }

        public static bool IsLoggedIn
        {
            get { return FB.IsInitialized && FB.IsLoggedIn; }
        }
    }
}
