using System.Collections.Generic;
using System.Linq;
using PestelLib.SharedLogic;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// Keeps the PvP quests as they stood when the last fight was being prepared, so that the
    /// reward screen can show how far the fight moved each of them.
    /// </summary>
    public class QuestStateStorage : MonoBehaviour
    {
        [Dependency]
        private GameBBMediator _gameBbMediator;

        [Dependency]
        private SharedLogicCore _sharedLogicCore;

        public List<S.QuestState> QuestState { get; private set; } = new List<S.QuestState>();

        private void Start()
        {
            ContainerHolder.Container.BuildUp(this);
            _gameBbMediator.OnBattlePrepare += StoreQuestStates;
        }

        private void OnDestroy()
        {
            if (_gameBbMediator != null)
            {
                _gameBbMediator.OnBattlePrepare -= StoreQuestStates;
            }
        }

        private void StoreQuestStates()
        {
            QuestState = _sharedLogicCore.Context.Queries.PvpQuestStates.Select(x => new S.QuestState
            {
                Id = x.Id,
                Completed = x.Completed,
                RevenueUsed = x.RevenueUsed,
                Timestamp = x.Timestamp
            }).ToList();
        }
    }
}
