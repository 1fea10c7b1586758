using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

namespace FacebookIntegration
{
    /// <summary>
    /// Sends the screens' Graph API queries one after another: each goes out when the answer to
    /// the one before has come. The answer's dictionary goes to onSuccess, an error to onError; a
    /// query made while the player is not logged in fails at once.
    /// </summary>
    public class FacebookApiRequestQueue : MonoBehaviour
    {
        private readonly Queue<Action> _queries = new Queue<Action>();
        private bool _waiting;

        public void Execute(string query, Action<IDictionary<string, object>> onSuccess, Action<string> onError)
        {
            if (!FacebookWrapper.IsLoggedIn)
            {
                onError("Not logged in to Facebook");
                return;
            }
            _queries.Enqueue(() => FB.API(query, HttpMethod.GET, result =>
            {
                _waiting = false;
                if (string.IsNullOrEmpty(result.Error))
                {
                    onSuccess(result.ResultDictionary);
                }
                else
                {
                    onError(result.Error);
                }
                SendNext();
            }));
            SendNext();
        }

        private void SendNext()
        {
            if (_waiting || _queries.Count == 0)
            {
                return;
            }
            _waiting = true;
            _queries.Dequeue()();
        }
    }
}
