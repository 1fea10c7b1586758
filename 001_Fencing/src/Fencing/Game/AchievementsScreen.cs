using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using S;
using UiData;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The list of the player's achievements, a tab of the profile. Each time it is shown it lists
    /// the achievement quests as QuestModels, as the PvP screen lists its contracts, so that each
    /// achievement's reward is claimed through its QuestModel.
    /// </summary>
    public class AchievementsScreen : MonoBehaviour
    {
        [Dependency]
        private SharedLogicCore _sharedLogicCore;

        private AchievementsContext _viewModel;

        private void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
            _viewModel = new AchievementsContext(this);
            GetComponent<UIRootContext>().SetContext(_viewModel);
        }

        private void OnEnable()
        {
            _viewModel.Quests.Clear();
            foreach (var state in _sharedLogicCore.Context.Queries.QuestStates)
            {
                QuestDef def;
                if (_sharedLogicCore.Defs.QuestsById.TryGetValue(state.Id, out def) && def.QuestClass == QuestClass.Achievement)
                {
                    _viewModel.Quests.Add(new QuestModel(state, def).ViewModel);
                }
            }
        }
    }
}
