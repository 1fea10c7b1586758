using PestelLib.ClientConfig;
using PestelLib.ServerClientUtils;
using S;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// Whether the client plays offline: when its settings say to play on local data, or while the
    /// game server cannot be reached. A request that finds no server switches it offline; the
    /// connection checkers switch it back when the server answers again.
    /// </summary>
    public class NetworkState : MonoBehaviour
    {
        [Dependency]
        private Config _config;

        [Dependency]
        private RequestQueue _requestQueue;

        private bool _serverUnreachable;

        public bool OfflineMode
        {
            get { return _config.UseLocalState || _serverUnreachable; }
        }

        private void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
            _requestQueue.OnConnectionProblem += OnConnectionProblem;
        }

        private void OnDestroy()
        {
            _requestQueue.OnConnectionProblem -= OnConnectionProblem;
        }

        internal void OnServerAnswered()
        {
            _serverUnreachable = false;
        }

        private void OnConnectionProblem(Response response, System.Exception exception)
        {
            _serverUnreachable = true;
        }
    }
}
