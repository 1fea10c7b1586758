/*
 * Bonus reward kinds; Null is zero and therefore the default value.
 */
namespace Fencing
{
    public enum BonusRewardType
    {
        Null,
        Energy,
        Money,
        Rating,
    }

}
