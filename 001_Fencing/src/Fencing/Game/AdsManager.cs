using System;
using UnityEngine;
using UnityEngine.Advertisements;

namespace Fencing
{
    /// <summary>
    /// Shows a rewarded video ad; onWatched is called only when the player watched it to the end.
    /// With no ad ready nothing is shown and nothing is given.
    /// </summary>
    public class AdsManager : MonoBehaviour
    {
        private const string RewardedPlacement = "rewardedVideo";

        public void ShowAd(Action onWatched)
        {
            if (!Advertisement.IsReady(RewardedPlacement))
            {
                return;
            }
            Advertisement.Show(RewardedPlacement, new ShowOptions
            {
                resultCallback = result =>
                {
                    if (result == ShowResult.Finished)
                    {
                        onWatched();
                    }
                }
            });
        }
    }
}
