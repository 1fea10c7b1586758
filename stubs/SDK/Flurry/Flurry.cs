// Stand-in for the Flurry analytics SDK for Unity (Analytics.Flurry and its MonoSingleton base): events are written
// to the console. (The SDK's enums, UserGender among them, are in the client's own 001_Fencing/src/Analytics, which
// this assembly cannot see, so LogUserGender takes any enum.)
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Analytics
{
    // The one instance of T, made on a new object when the scene has none.
    public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                    _instance = FindObjectOfType<T>();
                if (_instance == null)
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                return _instance;
            }
        }
    }

    public sealed class Flurry : MonoSingleton<Flurry>
    {
        public void StartSession(string androidApiKey, string iosApiKey)
        {
        }

        public void LogEvent(string eventName)
        {
            Log(eventName);
        }

        public void LogEvent(string eventName, bool isTimed)
        {
            Log(eventName + (isTimed ? " (timed)" : ""));
        }

        public void LogEvent(string eventName, Dictionary<string, string> parameters)
        {
            Log(eventName + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
        }

        public void EndLogEvent(string eventName)
        {
            Log(eventName + " (end)");
        }

        public void LogUserID(string userId)
        {
            Log("user id " + userId);
        }

        public void LogUserGender(Enum gender)
        {
            Log("user gender " + gender);
        }

        static void Log(string message)
        {
            Debug.Log("[Flurry] " + message);
        }
    }
}
