/*
 * Piano control element states; NONE is zero and the default.
 */
namespace Fencing
{
    public enum PianoControlElementState
    {
        NONE,
        INACTIVE,
        SELECTED,
        NEAR_SELECTED,
        AVAILABLE
    }

}
