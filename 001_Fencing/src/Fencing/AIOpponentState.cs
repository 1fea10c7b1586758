/*
 * States of the AI opponent; Idle is zero and the default, and Null is 5.
 */
namespace Fencing
{
    public enum AIOpponentState
    {
        Idle,
        WantAttack,
        WantDefence,
        DefenceAction,
        AttackAction,
        Null
    }

}
