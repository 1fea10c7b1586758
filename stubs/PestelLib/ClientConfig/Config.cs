// Replacement of the maker's framework (PestelLib.ClientConfig): the client's settings, read from the settings
// file that ships with the client (Resources/<name>.json, a JSON object of the members below).
using Newtonsoft.Json;
using UnityEngine;

namespace PestelLib.ClientConfig
{
    public class Config
    {
        public Config(string name)
        {
            JsonConvert.PopulateObject(Resources.Load<TextAsset>(name).text, this);
        }

        /// <summary>Play without the server: opponents, friends and the leaderboard come from local data.</summary>
        [JsonProperty]
        public bool UseLocalState { get; private set; }

        public bool IsDebugUI { get; set; }

        /// <summary>Makes the stand-in of the game server unreachable: every request raises OnConnectionProblem.</summary>
        [JsonProperty]
        public bool ServerUnreachable { get; private set; }
    }
}
