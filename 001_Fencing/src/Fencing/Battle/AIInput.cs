using System;
using System.Linq;
using PestelLib.Localization;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using S;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The bot's hands: its decisions come in as the same presses a player makes.
    /// </summary>
    public class AIInput : MonoBehaviour, IPlayerInput
    {
        private bool _forward;
        private bool _backward;

        public event Action<BattleActionSlot> ActionSelected = x => { };
        public event Action<bool> OnBackwardPressed = x => { };
        public event Action<bool> OnForwardPressed = x => { };
        public event Action OnResetMovement = () => { };

        public void PerformAction(BattleActionSlot slot)
        {
            ActionSelected(slot);
        }

        public void MoveForward()
        {
            SetMovement(true, false);
        }

        public void MoveBackward()
        {
            SetMovement(false, true);
        }

        public void Stop()
        {
            SetMovement(false, false);
        }

        private void SetMovement(bool forward, bool backward)
        {
            // Releases first, so the fencer never holds both directions at once.
            if (_forward && !forward)
            {
                _forward = false;
                OnForwardPressed(false);
            }
            if (_backward && !backward)
            {
                _backward = false;
                OnBackwardPressed(false);
            }
            if (forward && !_forward)
            {
                _forward = true;
                OnForwardPressed(true);
            }
            if (backward && !_backward)
            {
                _backward = true;
                OnBackwardPressed(true);
            }
        }
    }

    /// <summary>
    /// The bots' presets by id, from the definitions.
    /// </summary>
    public class AISettingsPresetHolder : MonoBehaviour
    {
        public AISettingsDef GetPresetById(string id)
        {
            return ContainerHolder.Container.Resolve<SharedLogicCore>().Defs.AiSettingsDefs.First(x => x.Id == id);
        }

        /// <summary>
        /// A bot fights with the attack, defence and special action of its preset.
        /// </summary>
        public bool IsActionInRepertuar(AISettingsDef settings, BattleActionType type)
        {
            return settings != null && type != BattleActionType.Null &&
                   (settings.AttackAction == type || settings.DefenceAction == type || settings.SpecialAction == type);
        }
    }

    /// <summary>
    /// Names of the opponents. A level names its opponent by a localization key, or by "RandomName"
    /// for a fencer of the given country picked from the definitions' opponent names (any country's
    /// when it has none); man or woman names by the flag.
    /// </summary>
    public class AINames
    {
        private const string RandomName = "RandomName";

        public static string Localize(string name, string country)
        {
            return Localize(name, country, true);
        }

        public static string Localize(string name, CampaignLevelDef levelDef, string country)
        {
            return Localize(name, country, true);
        }

        public static string FirstCityConvert(string name, string country, bool isMan)
        {
            return Localize(name, country, isMan);
        }

        /// <summary>
        /// The name of the level's fencer (not its coach) for the player's gender.
        /// </summary>
        public static string LocalizeExcludeCoach(CampaignLevelDef levelDef, string country, bool isMan)
        {
            return Localize(isMan ? levelDef.NameMan : levelDef.NameWoman, country, isMan);
        }

        private static string Localize(string name, string country, bool isMan)
        {
            var container = ContainerHolder.Container;
            if (name != RandomName)
            {
                return string.IsNullOrEmpty(name) ? string.Empty : container.Resolve<LocalizationData>().Get(name);
            }

            var names = container.Resolve<SharedLogicCore>().Defs.OpponentNames;
            var ofCountry = names.Where(x => x.CountryId == country).ToList();
            if (ofCountry.Count == 0)
            {
                ofCountry = names;
            }
            if (ofCountry.Count == 0)
            {
                return string.Empty;
            }
            var picked = ofCountry[UnityEngine.Random.Range(0, ofCountry.Count)];
            return container.Resolve<LocalizationData>().Get(isMan ? picked.ManName : picked.WomanName);
        }
    }
}
