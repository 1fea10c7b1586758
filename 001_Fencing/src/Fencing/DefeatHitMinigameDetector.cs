/*
 * Gives a sportsman a chance to dodge the opponent's hit with a side step. When the opponent's
 * attack touches, OnOpponentTouch takes one of three paths. While the player's focus is
 * unavailable it allows only a scripted 50% dodge on the first boss level. An active victory perk
 * disables dodging, and otherwise IsEvasion rolls dice from settings, focus and weapon stats. A
 * dodge makes the owner invulnerable until the opponent's action ends, and battle and round events
 * reset the counters that cap dodges and feed the end-of-battle quest.
 */
using DarkTonic.MasterAudio;
using PestelLib.SharedLogic;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using UnityDI;
using UnityEngine;
using System.Linq;

namespace Fencing
{
    public class DefeatHitMinigameDetector : BaseMinigameDetector
    {
        [Dependency]
        private GameBBMediator _gameMediator;

        [Dependency]
        private SharedLogicCore _sharedLogicCore;

        [Dependency]
        private CommandProcessor _commandProcessor;

        [Dependency("Player")]
        private Player _player;

        [Dependency("Opponent")]
        private AISportsman _opponent;

        [Dependency]
        private BattleSettings _settings;

        [Dependency]
        private Gui _gui;

        private readonly PlayerAttack _playerAttack;
        private Sportsman _sportsman;
        private readonly PlayerAttack _opponentAttack;

        /// <summary>
        /// Counts dodges for the focus quest in this battle. It is capped at 3 and reset on battle
        /// prepare.
        /// </summary>
        private int _usingCounter = 0;

        private const string FirstBossFightLevelId = "ladder1_group";
        /// <summary>
        /// Counts scripted boss-level dodges in this battle (up to 3). The round flag below allows
        /// one per round and is cleared in OnRoundFinish.
        /// </summary>
        private int _battleEvasionUsingCounter = 0;
        private bool _roundEvasionUse = false;

        public DefeatHitMinigameDetector(GameObject owner)
            :base(owner)
        {
            // BuildUp must come first, because _gameMediator below is an injected field.
            ContainerHolder.Container.BuildUp(this);
            _sportsman = Owner.GetComponent<Sportsman>();
            _playerAttack = owner.GetComponent<PlayerAttack>();
            _playerAttack.OnSideStep += OnShowBattleMessage;
            _opponentAttack = _sportsman.Opponent.GetComponent<PlayerAttack>();
            _opponentAttack.OnIntersectTarget += OnOpponentTouch;
            _opponentAttack.OnActionEnd += OnOpponentActionEnd;
            _gameMediator.OnBattlePrepare += GameMediatorOnOnBattlePrepare;
            _gameMediator.OnBattleEnd += OnBattlEnd;
            _gameMediator.OnRoundFinish += OnRoundFinish;
        }

        /// <summary>
        /// These chance properties are rewritten on each IsEvasion call and hold the last roll's
        /// breakdown in percent.
        /// </summary>
        public float Chances { get; set; }

        public float DefenderChance { get; set; }

        public float ConcentrationChance { get; set; }

        public float EquipmentChance { get; set; }
        
        public float AttackerChance { get; set; }

        public float FightTechniqueChance { get; set; }

        public float AttackerWeaponChance { get; set; }

        public bool TutorialResult { get; set; }

        private void OnRoundFinish()
        {
            _roundEvasionUse = false;
        }

        private void GameMediatorOnOnBattlePrepare()
        {
            this._usingCounter = 0;
            _battleEvasionUsingCounter = 0;
            _roundEvasionUse = false;
        }

        public override void Dispose()
        {
            base.Dispose();

            if (_opponentAttack != null)
            {
                _opponentAttack.OnActionEnd -= OnOpponentActionEnd;
                _opponentAttack.OnIntersectTarget -= OnOpponentTouch;    
            }

            if (_gameMediator != null)
            {
                _gameMediator.OnBattlePrepare -= GameMediatorOnOnBattlePrepare;
                _gameMediator.OnBattleEnd -= OnBattlEnd;
                _gameMediator.OnRoundFinish -= OnRoundFinish;
            }

            if (_playerAttack != null)
            {
                _playerAttack.OnSideStep -= OnShowBattleMessage;
            }
        }

        private bool IsEvasion()
        {
            // In the focus tutorial the outcome is fixed by TutorialResult instead of a roll.
            if (_player.ViewModel.IsInFocusTutorial)
            {
                return TutorialResult;
            }

            var levelDef = _gameMediator.CurrentLevel.Def;

            // The opponent's weapon comes from the first customization preset whose Id matches the
            // level's OppCustomization.
            var presetDef = _sharedLogicCore.Defs.CustomizationPresetDefs.Where(x => x.Id == levelDef.OppCustomization).ToList();
            var weaponID = presetDef.First().WeaponId;

            Sportsman sportsman = null;

            string defencerWeaponId;
            string attackerWeaponId;

            // If the owner is the main player, the player defends with the active weapon against
            // the preset weapon. Otherwise the AI opponent defends with the preset weapon and the
            // player's active weapon attacks.
            if (_sportsman.IsMainPlayer)
            {
                sportsman = _player;
                defencerWeaponId = _sharedLogicCore.Context.WeaponModule.ActiveWeapon;
                attackerWeaponId = weaponID;
            }
            else
            {
                sportsman = _opponent;
                defencerWeaponId = weaponID;
                attackerWeaponId = _sharedLogicCore.Context.WeaponModule.ActiveWeapon;
            }

            DefenderChance = _settings.EvasionChance;
            AttackerChance = _settings.BreakChance;
            // Multiplying NormalizedFocus by the bonus and by 100 puts focus on the same percent
            // scale as the other terms.
            ConcentrationChance = sportsman.SportsmanFocus.NormalizedFocus * _settings.ConcentrationBonusPercent * 100f;
            FightTechniqueChance = 0f;

            var defWeaponDef = _sharedLogicCore.Defs.WeaponDefs.Find(x => x.Id == defencerWeaponId);
            EquipmentChance = (defWeaponDef != null) ? defWeaponDef.EvasionChance : 0;

            var attWeaponDef = _sharedLogicCore.Defs.WeaponDefs.Find(x => x.Id == attackerWeaponId);
            AttackerWeaponChance = (attWeaponDef != null) ? attWeaponDef.CritChance : 0;
            // For example, evasion 30, focus 0.5 with bonus 0.2 (giving 10), weapon evasion 5,
            // break 15 and crit 10 give 30 + 10 + 5 - 25 = 20.
            Chances = DefenderChance + ConcentrationChance + EquipmentChance - (FightTechniqueChance + AttackerChance + AttackerWeaponChance);

            if (Chances < 0)
            {
                Chances = 0;
            }

            if (Chances > 100)
            {
                Chances = 100;
            }

            // Integer Random.Range returns 0 to 99. With Chances 20, rolls 0 to 20 dodge (21 out
            // of 100), and a clamped 0 still dodges on a roll of 0.
            var rand = Random.Range(0, 100);
            if (rand <= Chances)
            {
                return true;
            }

            return false;
        }

        private void OnOpponentTouch()
        {
            // This branch checks the player's focus, not the owner's.
            if (!_player.SportsmanFocus.IsAvailable)
            {
                if (_gameMediator.CurrentLevelId != FirstBossFightLevelId)
                {
                    return;
                }
                
                if (_gameMediator.CurrentLevelId == FirstBossFightLevelId && !_sportsman.IsMainPlayer)
                {
                    if (_battleEvasionUsingCounter < 3 && !_roundEvasionUse)
                    {   
                        // Rolls 0 to 50 pass, which is 51 out of 100.
                        if (Random.Range(0, 100) <= 50)
                        {
                            _playerAttack.IsInvulnerable = true;

                            WasTriggered = true;

                            _playerAttack.SideStep();
                            _roundEvasionUse = true;
                            _battleEvasionUsingCounter++;
                        }

                        return;
                    }

                    if (_battleEvasionUsingCounter > 3)
                    {
                        return;
                    }
                }

                // Every path inside the unavailable-focus branch returns, so the normal dodge roll
                // below requires the player's focus to be available.
                return;
            }
			
			// Any coefficient present for VictoryGuaranteed disables dodging.
			if (_sharedLogicCore.Context.PerkModule.GetPercCoeff(S.PerkType.VictoryGuaranteed).HasValue)
			{
				return;
			}

            // A dodge is tried only when the owner is not blocking, or when the opponent's current
            // action is AttackBlocked.
            if (!_playerAttack.IsInBlock || _opponentAttack.CurrentAction.Type == S.BattleActionType.AttackBlocked)
            {
                // IsEvasion rolls first, and IsSideStep is checked only after a successful roll.
                if (IsEvasion() && _playerAttack.IsSideStep())
                {
                    _playerAttack.IsInvulnerable = true;

                    WasTriggered = true;

                    _playerAttack.SideStep();

                    // Increments only while the counter is 2 or less, so it stops at 3.
                    if (_usingCounter <= 2)
                    {
                        _usingCounter++;
                    }
                }
            }
        }

        private void OnOpponentActionEnd()
        {
            // Clears the invulnerability granted at the side step once the opponent's action is
            // over.
            if (WasTriggered && _playerAttack.IsInvulnerable)
            {
                _playerAttack.IsInvulnerable = false;
            }
        }

        private void OnShowBattleMessage()
        {
            var hud = _gui.Get<HUDScreen>();

            if (hud != null)
            {
                hud.ShowBattleMessage("MISS");
            }
        }

        private void OnBattlEnd()
        {
            // The quest completes only when at least 2 dodges were counted in the battle.
            if (_usingCounter >= 2)
            {
                // Because the counter stops at 3, CounterOfUseFocus is 2 or 3 here.
                this._commandProcessor.ExecuteCommand(new S.CommandCompleteQuestUseFocus() 
                {CounterOfUseFocus = _usingCounter}, null);
            }
        }
    }
}
