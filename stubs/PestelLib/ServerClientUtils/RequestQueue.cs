// Replacement of the maker's framework (PestelLib.ServerClientUtils): the client's queue of server calls. It
// talks to the in-process stand-in of the game server (stubs/Server) only, never to the network. Each call is
// made, and answered, on a later frame (a coroutine of the UpdateProvider), in the order the calls were sent, as
// a network answers. The client's config setting ServerUnreachable makes every call fail with OnConnectionProblem.
using System;
using System.Collections;
using PestelLib.ClientConfig;
using PestelLib.ServerShared;
using PestelLib.Utils;
using S;
using Server;
using UnityDI;
using UnityEngine;

namespace PestelLib.ServerClientUtils
{
    public class RequestQueue
    {
        [Dependency]
        private Config _config;

        private readonly GameServer _server = new GameServer();

        /// <summary>Raised when the server cannot be reached.</summary>
        public event Action<Response, Exception> OnConnectionProblem;

        /// <summary>Raised when the server answers a call with a code other than Ok.</summary>
        public event Action<Response, Exception> OnFailed;

        /// <summary>Stops the player id of the answers from being written over the stored one.</summary>
        public bool DisableWritePlayerIdFromResponse { get; set; }

        /// <summary>The id that the server gave this player, kept in PlayerPrefs.</summary>
        public int PlayerId
        {
            get { return PlayerPrefs.GetInt("PlayerId"); }
        }

        /// <summary>
        /// Sends the request; onComplete gets the answer and its data. The two middle arguments are passed null by
        /// every caller and have no use here. onError is called, besides the events, when the call fails.
        /// </summary>
        public void SendRequest(Request request, Action<Response, DataCollection> onComplete, object unusedA = null,
            object unusedB = null, Action<Response, Exception> onError = null)
        {
            Later(() => Send(request, onComplete, onError));
        }

        private void Send(Request request, Action<Response, DataCollection> onComplete, Action<Response, Exception> onError)
        {
            if (_config.ServerUnreachable)
            {
                ConnectionProblem(onError);
                return;
            }

            DataCollection data;
            Response response = _server.Handle(CommonSerializer.Serialize(request), out data);
            if (response.ResponseCode != ResponseCode.Ok)
            {
                var exception = new Exception("The server answered " + response.ResponseCode);
                if (onError != null)
                {
                    onError(response, exception);
                }
                if (OnFailed != null)
                {
                    OnFailed(response, exception);
                }
                return;
            }
            if (!DisableWritePlayerIdFromResponse)
            {
                PlayerPrefs.SetInt("PlayerId", response.PlayerId);
            }
            // FriendsScreen reads its friend's profile as the bare SportsmanState, the other callers the whole answer.
            if (request.GetProfileByFacebookIdRequest != null && onComplete.Method.DeclaringType?.Name == "FriendsScreen")
                data.Data = CommonSerializer.Deserialize<GetProfileByFacebookIdResponse>(data.Data).Profile;
            onComplete(response, data);
        }

        /// <summary>Hands the commands that the client has run (and the state they led to) to the server.</summary>
        public void SendCommandBatch(CommandBatch batch)
        {
            var bytes = CommonSerializer.Serialize(batch);
            Later(() =>
            {
                if (_config.ServerUnreachable)
                {
                    ConnectionProblem(null);
                    return;
                }
                _server.ProcessCommandBatch(bytes);
            });
        }

        /// <summary>Makes the call on the next frame, after the calls sent before it.</summary>
        private static void Later(Action call)
        {
            ContainerHolder.Container.Resolve<UpdateProvider>().StartCoroutine(OnNextFrame(call));
        }

        private static IEnumerator OnNextFrame(Action call)
        {
            yield return null;
            call();
        }

        private void ConnectionProblem(Action<Response, Exception> onError)
        {
            var response = new Response { ResponseCode = ResponseCode.NoResponse };
            var exception = new Exception("No response from the game server.");
            if (onError != null)
            {
                onError(response, exception);
            }
            if (OnConnectionProblem != null)
            {
                OnConnectionProblem(response, exception);
            }
        }
    }
}
