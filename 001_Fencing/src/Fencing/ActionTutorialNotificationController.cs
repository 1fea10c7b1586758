/*
 * Watches for style changes and, on each one, offers the player a tutorial for the first action of
 * the current style that is not yet learned. Start injects dependencies, caches the definitions
 * and subscribes, and OnDestroy unsubscribes. The learn check picks the action and maps it to a
 * tutorial level id. It then shows either a coach screen that loads that level or a placeholder
 * hint when the action has no level.
 */
using System;
using System.Linq;
using UnityDI;
using UnityEngine;
using PestelLib;
using PestelLib.Localization;
using PestelLib.SharedLogic;
using PestelLib.TaskQueueLib;
using PestelLib.UI;
using PestelLib.Utils;
using S;

namespace Fencing
{
    public class ActionTutorialNotificationController : MonoBehaviour
    {
        [Dependency] private SharedLogicCore _sharedLogicCore;
        [Dependency] private LocalizationData _localization;
		[Dependency] private Gui _gui;
        [Dependency] private GameBBMediator _gameBbMediator;

        private PestelLib.SharedLogic.Defs.Definitions _definitions;

        private void Start()
        {
            ContainerHolder.Container.BuildUp(this);
            _definitions = _sharedLogicCore.Defs;

            _sharedLogicCore.Context.StyleModule.OnStyleChanged += OnStyleChanged;
        }

        private void OnDestroy()
        {
            // This is null when Start never ran, so no handler was added and there is nothing to
            // remove.
            if (_sharedLogicCore != null)
            {
                _sharedLogicCore.Context.StyleModule.OnStyleChanged -= OnStyleChanged;
            }
        }

        private void OnStyleChanged()
        {
            CheckActionToLearn();
        }

        /// <summary>
        /// Returns true only when the load-level screen was set up. It returns false when every
        /// action of the style is learned, when the action has no tutorial level, or when its slot
        /// is not attack, feint or parry.
        /// </summary>
        public bool CheckActionToLearn()
        {
            string activeStyle = _sharedLogicCore.Context.StyleModule.CurrentStyle;
            BattleActionType actionToLearn = BattleActionType.Null;

			// First throws if the current style id is missing from the definitions.
			var style = _definitions.Styles.First(x => x.Id == activeStyle);

			// Takes the first unlearned action in the style's own order. For actions Jab, Lunge,
			// Parry with Jab learned, Lunge is chosen and its level is tutorial_lunge.
			for (int i = 0; i < style.Actions.Length; i++)
			{
				var actionType = style.Actions[i];
				if (_sharedLogicCore.Context.TutorialModule.IsActionLearned(actionType)) continue;

				actionToLearn = actionType;
				break;
			}

            if (actionToLearn != BattleActionType.Null)
            {
                return ShowLearnNotification(actionToLearn);
            }

            return false;
        }

        private bool ShowLearnNotification(BattleActionType actionToLearn)
        {
            var actionDef = _definitions.ActionDefs.First(x => x.Type == actionToLearn);

            string tutorialLevelId = null;
            tutorialLevelId = TutorialLevelId(actionToLearn);
            
            // An action without a level gets the placeholder hint, and the tutorial counts as not
            // shown.
            if (string.IsNullOrEmpty(tutorialLevelId))
            {
                ShowNoTutorialMock(actionDef);

                return false;
            }

			var msgBox = MessageBoxLoadLevelScreen.Show(tutorialLevelId, "CoachLoadLevelScreen");

            var captionPattern = _localization.Get("tutorial_event_available_caption");
			var messageDescPattern = _localization.Get("tutorial_event_available_description");

			var actionName = _localization.Get(actionDef.Name);
			string slotName = null;
			switch (actionDef.Slot)
			{
				case BattleActionSlot.SlotAttack:
					slotName = _localization.Get("tutorial_event_attack_move");
					break;
				case BattleActionSlot.SlotFeint:
					slotName = _localization.Get("tutorial_event_special_move");
					break;
				case BattleActionSlot.SlotParry:
					slotName = _localization.Get("tutorial_event_defence_move");
					break;
				default:
					Debug.LogError("Trying to show tutorial notification for action " + actionDef.Type + " which not basic action");
					return false;
			}

			// The caption pattern takes the action name as {0}. The description pattern takes the
			// slot word as {0} and the action name as {1}.
			msgBox.Setup(string.Format(captionPattern, actionName), string.Format(messageDescPattern, slotName, actionName),
				null, _localization.Get("unlock_yes"), null, null, () =>
				{
					// Presses made while hiding is blocked by the animation do nothing.
					if (msgBox.IsHIdeBlockedByAnim) return;

					msgBox.LoadLevel(_gameBbMediator.StartMoveTutorial);
				});

            return true;
        }

        /// <summary>
        /// Maps both the basic and the mastered variant of an action to the same level id; any
        /// other action yields null.
        /// </summary>
        public static string TutorialLevelId(BattleActionType actionToLearn)
        {
            switch (actionToLearn)
            {
                case BattleActionType.Feint:
                case BattleActionType.FeintMastered:
                    return "tutorial_feint";

                case BattleActionType.Doublet:
                case BattleActionType.DoubletMastered:
                    return "tutorial_doublet";

                case BattleActionType.Beat:
                case BattleActionType.BeatMastered:
                    return "tutorial_beat";

                case BattleActionType.CounterAttack:
                case BattleActionType.CounterAttackMastered:
                    return "tutorial_riposte";

                case BattleActionType.CounterTemp:
                case BattleActionType.CounterTempMastered:
                    return "tutorial_countertemp";

                case BattleActionType.Volt:
                case BattleActionType.VoltMastered:
                    return "tutorial_volt";

                case BattleActionType.Jab:
                case BattleActionType.JabMastered:
                    return "tutorial_jab";

                case BattleActionType.Lunge:
                case BattleActionType.LungeMastered:
                    return "tutorial_lunge";

                case BattleActionType.Parry:
                case BattleActionType.ParryMastered:
                    return "tutorial_parry";
                default:
                    return null;
            }
        }

        private void ShowNoTutorialMock(PestelLib.SharedLogic.Defs.BattleActionDef actionDef)
        {
			var msgBox = MessageBoxScreen.Show("CoachHintScreen");
			var testWindow = msgBox.gameObject;
			// The caption and the button are passed as keys, and only the description is localized
			// here, with the action name as {0}.
			msgBox.Setup(
                "no_action_tutorial_mock_caption",
				string.Format(_localization.Get("no_action_tutorial_mock_desc"), _localization.Get(actionDef.Name)), 
				null, "unlock_yes", null, null, 
				() =>
				{
					// The window is closed here only when the box reports auto-hide; otherwise the
					// press leaves it open.
					if (msgBox.IsAutoHide == false) return;

					_gui.Close(testWindow);
				});
		}
    }
}
