// Stand-in for the Unity engine (UnityEngine.Social, UnityEngine.SocialPlatforms): no social platform is reachable
// here, so the local user is not authenticated and an authentication attempt calls back false.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
    }

    public interface ILocalUser
    {
        string userName { get; }
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static readonly LocalPlatform _local = new LocalPlatform();

        public static ISocialPlatform Active { get; set; } = _local;

        public static ILocalUser localUser => _local;

        // Nobody is signed in, so no progress is reported.
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            callback?.Invoke(false);
        }

        // There is no platform UI to show.
        public static void ShowAchievementsUI()
        {
        }

        sealed class LocalPlatform : ISocialPlatform, ILocalUser
        {
            public string userName => "";
            public bool authenticated => false;
            public void Authenticate(Action<bool> callback) => callback?.Invoke(false);
        }
    }
}
