/*
 * Returns the store page link for the running platform: the iOS link on iPhone players and the
 * Android link everywhere else.
 */
using UnityEngine;

namespace Fencing
{
    public class GameReferences
    {
        public static string MarketUri
        {
            get
            {
                return Application.platform == RuntimePlatform.IPhonePlayer ?
                    "https://itunes.apple.com/us/app/id0000000000"
                    : "https://play.google.com/store/apps/details?id=com.example.app";   
            }
        }
    }
}
