/*
 * Background arena character states; Idle is zero and therefore the default value.
 */
namespace Fencing {
    public enum ArenaBackgroundCharacterState {
        Idle,
        Attacking,
        Blocking,
        Moving
    }

}
