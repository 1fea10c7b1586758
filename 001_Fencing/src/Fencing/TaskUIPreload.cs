/*
 * Warms up UI screens by briefly showing and hiding each one, then leaves the tutorial loading
 * screen open. Run adds CustomizationScreen to the list once the club tutorial step is passed and
 * starts HideScreens as a coroutine on the UpdateProvider. The task completes only when that
 * coroutine reaches its end.
 */
using System.Collections.Generic;
using System.Collections;
using PestelLib.Utils;
using PestelLib.TaskQueueLib;
using PestelLib.UI;
using UnityDI;
using UnityEngine;
using PestelLib.SharedLogic;

namespace Fencing
{
    public class TaskUIPreload : Task 
    {
        [Dependency]
        private PestelLib.UI.Gui _gui;

        [Dependency]
        private UpdateProvider _updateProvider;

		[Dependency]
		private SharedLogicCore _sharedLogicCore;
        
        private Dictionary<System.Type, GuiScreenType> _screenTypes;
        private readonly Dictionary<System.Type, GuiScreenType> _instantScreenTypes;

        public TaskUIPreload()
        {
            this._screenTypes = new Dictionary<System.Type, GuiScreenType>
            {
                { typeof(BankScreen), GuiScreenType.Popup },
                { typeof(CampaignMMXScreen), GuiScreenType.Window },
                { typeof(FadeNonUIScreen), GuiScreenType.Mode },
                { typeof(RegistrationScreen), GuiScreenType.Window },
                { typeof(ClubScreen), GuiScreenType.Window },
                { typeof(StylesGroupsScreen), GuiScreenType.Window },
                { typeof(PvpScreen), GuiScreenType.Window },
                { typeof(RewardPVEScreen), GuiScreenType.Mode },
                { typeof(RewardPVPScreen), GuiScreenType.Mode },
                { typeof(StartBattleScreen), GuiScreenType.Mode },
                { typeof(StartRoundScreen), GuiScreenType.Mode },
                { typeof(ReplayScreen), GuiScreenType.Mode }
            };

            // These screens are preloaded without the alpha change or delay: each is shown and
            // hidden in the same frame.
            _instantScreenTypes = new Dictionary<System.Type, GuiScreenType>
            {
                 { typeof(MessageBoxEventScreen), GuiScreenType.Popup }
            };
        }

        public override void Run()
        {
			ContainerHolder.Container.BuildUp(this);

			if (this._sharedLogicCore.Context.TutorialModule.IsStepPassed(S.TutorialFlags.ClubScreenTutor))
			{
				// The indexer adds the entry or replaces an existing one, so a second Run adds no
				// duplicate.
				this._screenTypes[typeof(CustomizationScreen)] = GuiScreenType.Window;
			}
			
			_updateProvider.StartCoroutine(HideScreens());
        }

        private IEnumerator HideScreens()
        {
            foreach (var screenType in _screenTypes)
            {
                var screen = _gui.Show(screenType.Key, screenType.Value, true);

                // Where the screen has a CanvasGroup, alpha 0 hides its content for the time it
                // stays open.
                var cg = screen.GetComponent<CanvasGroup>();
                if (cg != null)
                {
                    cg.alpha = 0;
                }

                // At 0.1 s per screen, 12 entries take about 1.2 s, and 13 with
                // CustomizationScreen take about 1.3 s.
                yield return new UnityEngine.WaitForSeconds(0.1f);

                _gui.Hide(screen.gameObject, true);

                if (cg != null)
                {
                    // Alpha is set back to 1 so the next real Show of this screen is visible.
                    cg.alpha = 1;
                }
            }

            foreach (var instantScreenType in _instantScreenTypes)
            {
                var screen = _gui.Show(instantScreenType.Key, instantScreenType.Value, true);
                _gui.Hide(screen.gameObject, true);
            }
            var tutorialLoadingScreen = _gui.Show<TutorialLoadingScreen>(GuiScreenType.Window);
            tutorialLoadingScreen.SetLoading();
            
            OnComplete(this);
        }
    }
}
