/*
 * Computer opponent setting; by default the members are numbered Off 0, Normal 1 and Hard 2.
 */
namespace Fencing
{
    public enum AIMode
    {
        Off,
        Normal,
        Hard,
    }
}
