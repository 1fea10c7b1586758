/*
 * Selected tab; NotInitialized is zero, so a field that has never been set reads as uninitialized.
 */
namespace Fencing
{
    public enum TabState
    {
        NotInitialized,
        Profile,
        Achievements,
        Settings
    }
}
