/*
 * Flag side: Self and Player are aliases of Left (0), and Opponent is an alias of Right (1).
 */
namespace Fencing
{
    public enum CustomizationFlagType
    {
        Left,
        Right,
        Self = Left, Player = Left, Opponent = Right,
    }
}
