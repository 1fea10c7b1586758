/*
 * Eight game modes: Campaign is zero and therefore the default, and None is last at 7.
 */
namespace Fencing
{
    public enum GameMode
    {
        Campaign,
        PvpTournament,
        PvpFacebook,
        BasicTutorial,
        LearnAction,
        FeatureTutorial,
        MkTower,
        None
    }

}
