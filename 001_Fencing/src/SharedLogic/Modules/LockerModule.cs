using System;
using System.Linq;

namespace PestelLib.SharedLogic.Modules
{
    /// <summary>Lockers keep items, menus and events closed until a reward unlocks them.</summary>
    public class LockerModule : SharedLogicModule
    {
        public LockerModule(SharedLogicCore core) : base(core)
        {
        }

        public event Action<string> OnLockerUnlocked = x => { };

        /// <summary>An id with no locker definition locks nothing.</summary>
        public bool IsLocked(string lockerId)
        {
            return !string.IsNullOrEmpty(lockerId) && Defs.LockerDefsById.ContainsKey(lockerId)
                && !State.UnlockedLockers.Contains(lockerId);
        }

        public void Unlock(string lockerId)
        {
            if (!IsLocked(lockerId))
            {
                return;
            }
            State.UnlockedLockers.Add(lockerId);
            OnLockerUnlocked(lockerId);
        }
    }
}
