/*
 * Handles the command that changes the player's banner. The banner must exist in the defs, its
 * locker must be unlocked and its property owned; only then is the state changed and
 * OnChangeBanner raised.
 */
using System;
using System.Linq;
using S;

namespace PestelLib.SharedLogic.Modules
{
    /// <summary>The banner the player carries; it brings its perk (see PerkModule).</summary>
    public class BannerModule : SharedLogicModule
    {
        public BannerModule(SharedLogicCore core) : base(core)
        {
            Handle<CommandSetBanner>(SetBanner);
        }

        public event Action<string> OnChangeBanner = x => { };

        private void SetBanner(CommandSetBanner command)
        {
            var def = Defs.Banners.FirstOrDefault(x => x.Id == command.BannerId);
            if (def == null)
            {
                Refuse("CommandSetBanner", "unknown banner " + command.BannerId);
                return;
            }
            if (Context.LockerModule.IsLocked(def.LockerId) || !Context.PropertyModule.IsPropertyOwned(def.PropertyId))
            {
                Refuse("CommandSetBanner", "banner " + command.BannerId + " is not open");
                return;
            }
            // Choosing the banner already worn changes nothing and raises no event.
            if (State.Banner == def.Id)
            {
                return;
            }
            State.Banner = def.Id;
            OnChangeBanner(def.Id);
        }
    }
}
