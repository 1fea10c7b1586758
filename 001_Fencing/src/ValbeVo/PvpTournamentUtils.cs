using System.Linq;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogic.Modules;
using UnityDI;

namespace ValbeVo
{
    /// <summary>
    /// What the PvP views show of a rating: the icon of its division, the step of the PvP
    /// tournaments whose rating range holds it.
    /// </summary>
    public static class PvpTournamentUtils
    {
        public static string GetDivisionIcon(int rating, PvpTournament tournament)
        {
            var defs = ContainerHolder.Container.Resolve<Definitions>();
            var tournaments = defs.Tournaments.Select(x => x.Id).ToList();
            var division = defs.TournamentSteps
                .Where(x => tournaments.Contains(x.TournamentId))
                .OrderBy(x => x.MinRating)
                .LastOrDefault(x => x.MinRating <= rating);
            return division != null ? division.Icon : null;
        }
    }
}
