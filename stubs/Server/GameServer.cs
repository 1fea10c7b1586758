// Stand-in for the game server: a plain in-process object that the client's RequestQueue calls instead of the
// network. It holds one player (id 1) and the profile that it is sent, with that id put in, in a file under
// Application.persistentDataPath so that a second start finds it; it accepts command batches and answers the
// other calls from what it holds: a leaderboard with only this player, no random opponents, no friends.
using System.IO;
using PestelLib.ServerShared;
using S;
using UnityEngine;

namespace Server
{
    public class GameServer
    {
        private const int PlayerId = 1;

        private static string ProfilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "server_profile.bin"); }
        }

        private static byte[] Profile
        {
            get { return File.Exists(ProfilePath) ? File.ReadAllBytes(ProfilePath) : null; }
            set
            {
                if (value == null)
                {
                    File.Delete(ProfilePath);
                }
                else
                {
                    // The profile is kept, and so answered, with this player's id in it, as a server does.
                    var state = CommonSerializer.Deserialize<SportsmanState>(value);
                    state.UserId = PlayerId;
                    File.WriteAllBytes(ProfilePath, CommonSerializer.Serialize(state));
                }
            }
        }

        public Response Handle(byte[] requestBytes, out DataCollection data)
        {
            var request = CommonSerializer.Deserialize<Request>(requestBytes);
            data = new DataCollection();
            if (request.InitRequest != null)
            {
                if (Profile == null && request.InitRequest.State != null)
                {
                    Profile = request.InitRequest.State;
                }
                // Holding no profile and sent none (a first start without a save), it answers an empty profile that
                // no command has reached yet, so the client keeps its own new state and sends it back to be kept.
                data.Data = Profile ?? CommonSerializer.Serialize(new SportsmanState { CommandSerialNumber = -1, UserId = PlayerId });
            }
            else if (request.ReplaceStateRequest != null)
            {
                Profile = request.ReplaceStateRequest.State;
            }
            else if (request.ResetRequest != null || request.DeleteAccount != null)
            {
                Profile = null;
            }
            else if (request.SetPlayGamesIdRequest != null)
            {
                data.Data = CommonSerializer.Serialize(new SetPlayGamesIdResponse { Success = true, NewPlayerId = PlayerId });
            }
            else if (request.GetProfileByFacebookIdRequest != null)
            {
                data.Data = CommonSerializer.Serialize(GetProfile(request.GetProfileByFacebookIdRequest));
            }
            else if (request.GetRandomUserIds != null)
            {
                data.Data = CommonSerializer.Serialize(new GetRandomUserIdsResponse());
            }
            else if (request.GetLeaderboard != null)
            {
                data.Data = CommonSerializer.Serialize(GetLeaderboard());
            }
            // SendFeedback, AddPolicyLog and RegisterPayment are taken and nothing is kept of them.
            return new Response { ResponseCode = ResponseCode.Ok, PlayerId = PlayerId };
        }

        /// <summary>Takes the commands the client ran; the state they led to, sent with them, becomes the profile.</summary>
        public void ProcessCommandBatch(byte[] batchBytes)
        {
            var batch = CommonSerializer.Deserialize<CommandBatch>(batchBytes);
            if (batch.State != null)
            {
                Profile = CommonSerializer.Serialize(batch.State);
            }
        }

        /// <summary>This player's profile when asked for it; anyone else (there are no friends here) gets an empty one.</summary>
        private static GetProfileByFacebookIdResponse GetProfile(GetProfileByFacebookIdRequest request)
        {
            byte[] profile = Profile;
            bool isThisPlayer = profile != null && (request.PlayerId == PlayerId
                || (!string.IsNullOrEmpty(request.FacebookId)
                    && request.FacebookId == CommonSerializer.Deserialize<SportsmanState>(profile).FacebookId));
            return new GetProfileByFacebookIdResponse
            {
                FacebookId = request.FacebookId,
                Profile = isThisPlayer ? profile : CommonSerializer.Serialize(new SportsmanState())
            };
        }

        private static LeaderboardResponse GetLeaderboard()
        {
            var response = new LeaderboardResponse { PlayerState = new LeaderboardPlayerState() };
            if (Profile == null)
            {
                return response;
            }
            var state = CommonSerializer.Deserialize<SportsmanState>(Profile);
            response.PlayerState = new LeaderboardPlayerState
            {
                UserId = PlayerId,
                Name = state.Name,
                Country = state.Country,
                LeaderboardPoints = state.MkTowerState != null ? state.MkTowerState.LeaderbardPoints : 0,
                LeaderboardIndex = 1
            };
            response.TopStates.Add(response.PlayerState);
            return response;
        }
    }
}
