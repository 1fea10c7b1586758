/*
 * Sets up the opening tutorial round: it gives the player a localized random name for their home
 * country, queues a one-second wait step and then the "tutorial_intro" message step, and reports
 * the intro start to the stats service. Both steps run with the AI off, leaving the battle
 * disabled and tweens following the paused time scale. The message step freezes game time and ends
 * the round. Replay is off, the battle input screen is hidden, and Dispose puts the player name
 * back to "Player".
 */
using JetBrains.Annotations;
using PestelLib.SharedLogic;
using S;
using UnityDI;

namespace Fencing
{
    public class TutorialRoundIntro : TutorialRoundBase
    {
        [Dependency, UsedImplicitly] private GameBBMediator _gameBbMediator;
        [Dependency, UsedImplicitly] private SharedLogicCore _logicCore;
        [Dependency, UsedImplicitly] private IFencingStats _fencingStats;

        public TutorialRoundIntro(CampaignEventType battleMode) : base(battleMode)
        {
            // Fields marked Dependency are null until BuildUp fills them, so this must run before
            // the name and stats calls below.
            ContainerHolder.Container.BuildUp(this);

            _gameBbMediator.Player.ViewModel.Name =
                AINames.Localize("RandomName", _logicCore.Context.PlayerIdentity.HomeCountry);

            var gainFocus = new TutorialRoundStepWaitFight(this, 1f, null, true);
            gainFocus.SetAiState(false);
            gainFocus.SetExitFromBattleEnabled(false);
            gainFocus.SetTweenIgnoreTimeScaleOnPause(false);
            Steps.Add(gainFocus);

            var welcomeMessage = new TutorialRoundStepShowMessage(this, null, true);
            welcomeMessage.SetAiState(false);
            welcomeMessage.SetExitFromBattleEnabled(false);
            welcomeMessage.SetTweenIgnoreTimeScaleOnPause(false);
            welcomeMessage.FreezeTime = true;
            welcomeMessage.MessageEventId = "tutorial_intro";
            welcomeMessage.SetRoundEnding();
            Steps.Add(welcomeMessage);

            _fencingStats.StartIntroTutorial();
        }

        public override bool ReplayAvailable
        {
            get { return false; }
        }

        public override void ProcessInputScreen(BattleInputTutorialScreen screen)
        {
            base.ProcessInputScreen(screen);
            // Runs after base processing, so whatever the base configures on the screen is kept,
            // but the player never sees the screen in this round.
            screen.gameObject.SetActive(false);
        }

        public override string GetPlayerStyle()
        {
            return "classic_1";
        }

        public override void Dispose()
        {
            base.Dispose();

            // Undoes the random name set in the constructor.
            _gameBbMediator.Player.ViewModel.Name = "Player";
        }
    }
}
