using System.Linq;
using S;

namespace PestelLib.SharedLogic.Modules
{
    /// <summary>Perks come with the banner the player carries.</summary>
    public class PerkModule : SharedLogicModule
    {
        public PerkModule(SharedLogicCore core) : base(core)
        {
        }

        /// <summary>The perk's coefficient, or null when the current banner has no such perk.</summary>
        public float? GetPercCoeff(PerkType perk)
        {
            var banner = Defs.Banners.FirstOrDefault(x => x.Id == State.Banner);
            if (banner == null || banner.PerkType != perk || perk == PerkType.PerkNone)
            {
                return null;
            }
            return banner.PerkCoeff;
        }
    }
}
