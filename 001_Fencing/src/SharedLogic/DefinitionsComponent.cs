using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using PestelLib.SharedLogic.Defs;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// Holds the game's definitions, read on first use from the shipped data file "definitions"
    /// (a TextAsset under Resources, JSON with enum values by name).
    /// </summary>
    public class DefinitionsComponent : MonoBehaviour
    {
        private Definitions _defs;

        public Definitions Defs
        {
            get
            {
                if (_defs == null)
                {
                    _defs = Load(Resources.Load<TextAsset>("definitions").text);
                }
                return _defs;
            }
        }

        public List<BattleActionDef> ActionDefs
        {
            get { return Defs.ActionDefs; }
        }

        public List<WeaponDef> WeaponDefs
        {
            get { return Defs.WeaponDefs; }
        }

        public List<CampaignLevelDef> LevelDefs
        {
            get { return Defs.LevelDefs; }
        }

        public static Definitions Load(string json)
        {
            var defs = JsonConvert.DeserializeObject<Definitions>(json, new StringEnumConverter());
            defs.PopulateOptimizedCollections();
            return defs;
        }
    }
}
