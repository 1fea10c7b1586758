namespace Fencing
{
    public enum CustomEvent
    {
        /// <summary>
        /// Members take their values from their position, so inserting one in the middle renumbers
        /// every member after it.
        /// </summary>
        FirstBossFight,
        SecondBossFight,
        FocusTutorCompleted,
        FlyToCity2,
        FirstBossFightWin,
        BlueEagleHelm,
        BlueEagleJacket,
        TierBFight,
    }
}
