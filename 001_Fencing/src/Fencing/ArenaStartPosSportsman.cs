/*
 * Start position owner: Player or Opponent; Null is zero and therefore the default.
 */
namespace Fencing {
    public enum ArenaStartPosSportsman {
        Null,
        Player,
        Opponent
    }
}
