using S;

namespace Fencing
{
    /// <summary>
    /// What the battle mode decides around a fight. The fights of the first start (the intro and
    /// the basics) run on from the app's loading screen without the VS loading screen, and their
    /// intro flight cannot be skipped.
    /// </summary>
    public static class CommonUtils
    {
        public static bool HasLoadingScreen(CampaignEventType battleMode)
        {
            return !IsFirstStartFight(battleMode);
        }

        public static bool CanSkipIntro(CampaignEventType battleMode)
        {
            return !IsFirstStartFight(battleMode);
        }

        private static bool IsFirstStartFight(CampaignEventType battleMode)
        {
            return battleMode == CampaignEventType.CampaignEventTypeTutorialIntro
                || battleMode == CampaignEventType.CampaignEventTypeTutorialBasics;
        }
    }
}
