/*
 * Plays a look animation on the character's FSM whenever the player's customization changes during
 * preview. Start sends the preview event and subscribes to the customization module. A body, legs
 * or head change then sends the look-up, look-down or helmet event, and at most one such event
 * passes per MinDelay second.
 */
using PestelLib.SharedLogic;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class SportsmanCustomizationAnimation : InitableMonoBehaviour
    {
        [Dependency] private SharedLogicCore _sharedLogicCore;
        private CharacterFSMHolder _playMakerFastFsm;

        private PestelLib.SharedLogic.Modules.CustomizationModule _customizationModule;

        /// <summary>
        /// Starts at zero, so changes in the first second of game time are dropped.
        /// </summary>
        private float _playAnimTimestamp;
        private const float MinDelay = 1f;
        
        protected override void Start()
        {
            base.Start();
            _playMakerFastFsm = GetComponent<CharacterFSMHolder>();
            _customizationModule = _sharedLogicCore.Context.CustomizationModule;
            // Removed in OnDestroy, where the null check covers a destroy before Start ran.
            _customizationModule.OnCustomizationChanged += OnCustomizationChanged;
            _playMakerFastFsm.ProcessEvent(CharacterFSM.FsmEvent.OnCustomizationPreview);
        }

        private void OnDestroy()
        {
            if (_customizationModule != null)
            {
                _customizationModule.OnCustomizationChanged -= OnCustomizationChanged;
            }
        }

        private void OnCustomizationChanged(S.CustomizationPart customizationPart, string s, string colorId)
        {
            // Example: a body change at 3.0 s plays, a legs change at 3.6 s is dropped (0.6 < 1),
            // and one at 4.1 s plays. Parts outside the switch never restamp.
            if (TimeFromPlayAnim < MinDelay)
            {
                return;
            }
            switch (customizationPart)
            {
                case(S.CustomizationPart.CustomizationPartBody):
                    _playMakerFastFsm.ProcessEvent(CharacterFSM.FsmEvent.OnCustomizationLookUp);
                    _playAnimTimestamp = Time.time;
                    break;
                case(S.CustomizationPart.CustomizationPartLegs):
                    _playMakerFastFsm.ProcessEvent(CharacterFSM.FsmEvent.OnCustomizationLookDown);
                    _playAnimTimestamp = Time.time;
                    break;
                case(S.CustomizationPart.CustomizationPartHead):
                    _playMakerFastFsm.ProcessEvent(CharacterFSM.FsmEvent.OnCustomizationLookHelmet);
                    _playAnimTimestamp = Time.time;
                    break;
            }
        }

        private float TimeFromPlayAnim
        {
            get { return Time.time - _playAnimTimestamp; }
        }
    }
}
