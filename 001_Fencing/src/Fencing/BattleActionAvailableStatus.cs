/*
 * Battle action state: Locked is zero and the default, and values 1 and 2 have no name.
 */
namespace Fencing
{
    public enum BattleActionAvailableStatus
    {
        Locked = 0,
        Available = 3,
        Activated = 4
    }

}
