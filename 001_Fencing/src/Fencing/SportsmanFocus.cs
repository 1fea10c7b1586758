/*
 * Tracks a fencer's focus resource and mirrors it into the view model. The constructor injects
 * dependencies and creates the view-model focus context. It then chooses customization defs,
 * either from the player's equipped parts or from the level's preset, and builds a BalanceService
 * with the round's focus multiplier. Executed actions spend their concentration cost, and blocks
 * grant a perk bonus to the main player. Every focus update from the service rewrites the
 * view-model fields. Tick drives the service each frame except during the focus tutorial, and
 * Dispose unhooks the handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PestelLib.SharedLogic.Defs;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class SportsmanFocus : IDisposable
    {
        private Sportsman _sportsman;
        private BalanceService _balanceService;

        [Dependency]
        private PestelLib.SharedLogic.SharedLogicCore _sharedLogic;
        [Dependency]
        private GameBBMediator _gameMediator;
        [Dependency]
        private BattleSettings _settings;

        /// <summary>
        /// BuildUp must come first because the injected fields are read below.
        /// </summary>
        public SportsmanFocus(Sportsman sportsman)
        {
            ContainerHolder.Container.BuildUp(this);

            _sportsman = sportsman;
            _sportsman.ViewModel.Focus = new SportsmanFocusContext();
            // IsEnabled is evaluated once here; this class does not refresh it later.
            _sportsman.ViewModel.Focus.IsEnabled = IsAvailable;

            CustomizationDef[] customizationDefs;
            // A level without a customization preset uses the player's own equipped parts.
            // Otherwise the preset decides.
            if (string.IsNullOrEmpty(_gameMediator.CurrentLevel.Def.PlrCustomization))
            {
                customizationDefs = GetRealCustomizationIds();
            }
            else
            {
                customizationDefs = GetLevelCustomizationIds();
            }

            _balanceService = new BalanceService(_settings, customizationDefs, _sharedLogic.Defs, Round.FocusMultiplier);

            _sportsman.SportsmanAttack.OnActionExecute += SportsmanAttackOnActionExecute;
            _sportsman.SportsmanAttack.OnHitBlocked += SportsmanAttackOnOnHitBlocked;

            _balanceService.OnFocusUpdated += UpdateValues;
        }

        private RoundLogicBase Round
        {
            get { return _gameMediator.RoundLogic; }
        }

        public float CurrentFocusValue
        {
            get { return _balanceService.CurrentFocus; }
        }

        public float MaxFocus
        {
            get { return _balanceService.MaxFocus; }
        }

        public float FocusGainSpeed
        {
            get { return _balanceService.FocusGainSpeed; }
        }

        public float NormalizedFocus
        {
            get { return _balanceService.NormalizedFocus; }
        }

        public bool IsInFight
        {
            get { return _gameMediator.IsInFight; }
        }

        /// <summary>
        /// All of these must hold: a positive round focus multiplier; the focus tutorial step is
        /// passed or the round is the focus tutorial round; the round is not a sabre round; and the
        /// level is outside the tutorial campaign section.
        /// </summary>
        public bool IsAvailable
        {
            get
            {
                return Round.FocusMultiplier > 0 &&
                       (_sharedLogic.Context.TutorialModule.IsStepPassed(S.TutorialFlags.FocusTutor) ||
                        Round is TutorialRoundFocus) && !(Round is SabreRound) &&
                       _gameMediator.CurrentLevel.Def.CampaignSection != S.CampaignSection.CampaignSectionTutorial;
            }
        }

        public bool IsFocusEnough(BattleAction action)
        {
            return _balanceService.IsFocusEnough(action);
        }

        /// <summary>
        /// Keeps the defs whose Id equals the equipped head, body or legs id and whose Gender
        /// matches the player. If a part has no matching def, the result has fewer than three
        /// entries.
        /// </summary>
        private CustomizationDef[] GetRealCustomizationIds()
        {
            var headId = _sharedLogic.Context.CustomizationModule.CustomizationByPart(S.CustomizationPart.CustomizationPartHead);
            var bodyId = _sharedLogic.Context.CustomizationModule.CustomizationByPart(S.CustomizationPart.CustomizationPartBody);
            var legsId = _sharedLogic.Context.CustomizationModule.CustomizationByPart(S.CustomizationPart.CustomizationPartLegs);
            var gender = _sharedLogic.Context.Queries.Gender;

            return _sharedLogic.Defs.CustomizationDefs
                .Where(x => (x.Id == headId || x.Id == bodyId || x.Id == legsId) && x.Gender == gender)
                .ToArray();
        }

        /// <summary>
        /// For each preset with the level's id, picks the man or woman customization id. Any gender
        /// other than Man takes the woman variant. If a single id cannot be found, the error is
        /// logged and null is returned for the whole result, dropping the defs already collected.
        /// </summary>
        private CustomizationDef[] GetLevelCustomizationIds()
        {
            var customizationId = _gameMediator.CurrentLevel.Def.PlrCustomization;

            var presets =
                _sharedLogic.Defs.CustomizationPresetDefs.Where(
                    x => x.Id == customizationId);

            var defs = new List<CustomizationDef>();

            foreach (var preset in presets)
            {
                var genderCustomization = _sharedLogic.Context.Queries.Gender == S.PlayerChar.Man
                    ? preset.ManCustomizationId
                    : preset.WomanCustomizationId;
                var res = _sharedLogic.Defs.CustomizationDefs.FirstOrDefault(x => x.Id == genderCustomization);
                if (res == null)
                {
                    Debug.LogError("Can't find customization with id = " + genderCustomization);
                    return null;
                }
                defs.Add(res);
            }

            return defs.ToArray();
        }

        /// <summary>
        /// Takes focus in normalized units, as the handlers below compute it from MaxFocus.
        /// </summary>
        public void SetFocusValue(float normalizedValue)
        {
            _balanceService.SetFocusValue(normalizedValue);
        }

        public void SetMaxFocusValue(float value)
        {
            _balanceService.MaxFocus = value;
        }

        public void Dispose()
        {
            // Unsubscribes only when the service event has a handler.
            if (_balanceService.OnFocusUpdated != null)
            {
                _balanceService.OnFocusUpdated -= UpdateValues;
            }

            _sportsman.SportsmanAttack.OnActionExecute -= SportsmanAttackOnActionExecute;
            _sportsman.SportsmanAttack.OnHitBlocked -= SportsmanAttackOnOnHitBlocked;
        }


        /// <summary>
        /// Only the main player gains the block perk. The bonus is an absolute amount, converted to
        /// normalized units: bonus 10 with MaxFocus 100 adds 0.1.
        /// </summary>
        private void SportsmanAttackOnOnHitBlocked()
        {
            if (!_sportsman.IsMainPlayer)
            {
                return;
            }

            var bonus = _sharedLogic.Context.PerkModule.GetPercCoeff(S.PerkType.PerkBoostFocusAfterBlock);
            if (bonus != null)
            {
                _sportsman.SportsmanFocus.SetFocusValue(_sportsman.SportsmanFocus.NormalizedFocus +
                                                        bonus.Value / MaxFocus);
            }
        }


        private void SportsmanAttackOnActionExecute()
        {
            if (_sportsman.SportsmanAttack.CurrentAction == null)
            {
                return;
            }

            // Converts the action cost to normalized units and caps it at 1. For example, cost 30
            // with MaxFocus 100 spends 0.3, and cost 150 drains the full bar.
            var focusUse = Mathf.Clamp01(_sportsman.SportsmanAttack.CurrentAction.Def.ConcentrationCost / _sportsman.SportsmanFocus.MaxFocus);
            _sportsman.SportsmanFocus.SetFocusValue(_sportsman.SportsmanFocus.NormalizedFocus - focusUse);
        }

        public void Tick()
        {
            // During the focus tutorial the service is not ticked, so focus stays where it is.
            if (_sportsman.ViewModel.IsInFocusTutorial)
            {
                return;
            }
            _balanceService.Tick();
        }

        /// <summary>
        /// Writes fixed thresholds of 0 and 1 and always clears IsEnough. RelativeValue is current
        /// over max, so 40 of 80 gives 0.5, and AbilityCost is set to that same value.
        /// </summary>
        private void UpdateValues()
        {
            _sportsman.ViewModel.Focus.IsEnough = false;

            _sportsman.ViewModel.Focus.RelativeValue = _balanceService.CurrentFocus / _balanceService.MaxFocus;
            _sportsman.ViewModel.Focus.Threshold = 0;
            _sportsman.ViewModel.Focus.InvertedThreshold = 1;
            _sportsman.ViewModel.Focus.AbilityCost = _sportsman.ViewModel.Focus.RelativeValue;
        }
    }
}
