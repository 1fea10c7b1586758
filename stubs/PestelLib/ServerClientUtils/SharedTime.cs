// Replacement of the maker's framework (PestelLib.ServerClientUtils): the time that the client and the server
// share. With the in-process stand-in of the server it is the local clock (UTC), which never falls out of sync,
// so OnTimeDesync / OnTimeSync are not raised.
using System;
using UnityEngine;

namespace PestelLib.ServerClientUtils
{
    public class SharedTime : MonoBehaviour
    {
        public event Action OnTimeSync;
        public event Action OnTimeDesync;

        public DateTime Now
        {
            get { return DateTime.UtcNow; }
        }
    }
}
