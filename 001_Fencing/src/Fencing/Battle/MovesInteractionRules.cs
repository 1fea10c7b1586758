using S;

namespace Fencing
{
    /// <summary>
    /// Decides what a touch of the attacker's weapon on the defender does. Without rules of parry
    /// every touch lands, unless the defender is evading at that moment.
    /// </summary>
    public class MovesInteractionRules
    {
        public virtual HitResult ProcessHit(BattleActionType attackType, PlayerAttack attacker, PlayerAttack defender)
        {
            return defender.IsInvulnerable ? HitResult.FAKE_MISS : HitResult.HIT;
        }
    }

    /// <summary>
    /// Which action beats which in a regular bout: a parry holds off straight attacks (the parrying
    /// side may answer), a feint or a doublet goes round the parry, a beat knocks the parrying blade
    /// aside, and an evading defender is not touched at all.
    /// </summary>
    public class MovesInteractionRulesStandard : MovesInteractionRules
    {
        public override HitResult ProcessHit(BattleActionType attackType, PlayerAttack attacker, PlayerAttack defender)
        {
            if (defender.IsInvulnerable)
            {
                return HitResult.FAKE_MISS;
            }

            if (!defender.IsInBlock)
            {
                return HitResult.HIT;
            }

            switch (attackType)
            {
                case BattleActionType.Feint:
                case BattleActionType.FeintMastered:
                case BattleActionType.Doublet:
                case BattleActionType.DoubletMastered:
                case BattleActionType.DoubletSecondPart:
                    return HitResult.HIT;
                case BattleActionType.Beat:
                case BattleActionType.BeatMastered:
                    defender.ForceRemoveBlock();
                    return HitResult.HIT;
                default:
                    defender.PreBlock();
                    defender.OnBlockSuccessful();
                    return HitResult.BLOCKED;
            }
        }
    }
}
