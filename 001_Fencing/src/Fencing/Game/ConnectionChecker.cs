using System.Collections;
using PestelLib.ServerClientUtils;
using S;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// Asks the game server, every _interval seconds and whenever Check is called, whether it is
    /// there: an empty request that the server answers without doing anything. An answer puts the
    /// NetworkState back online; no answer puts it offline (the RequestQueue reports that).
    /// </summary>
    public class ConnectionChecker : MonoBehaviour
    {
        [SerializeField]
        private float _interval = 30f;

        [Dependency]
        private RequestQueue _requestQueue;

        [Dependency]
        private NetworkState _networkState;

        protected virtual void Start()
        {
            ContainerHolder.Container.BuildUp(this);
            StartCoroutine(CheckPeriodically());
        }

        protected void Check()
        {
            _requestQueue.SendRequest(new Request(), (response, data) => _networkState.OnServerAnswered());
        }

        private IEnumerator CheckPeriodically()
        {
            while (true)
            {
                Check();
                yield return new WaitForSeconds(_interval);
            }
        }
    }
}
