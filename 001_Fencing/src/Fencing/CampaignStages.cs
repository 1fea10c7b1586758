/*
 * Campaign stages screen. Start injects its services, binds a new CampaignStagesContext to the UI
 * root and calls UpdateData, whose body is empty. Its one bound action, Cancel, asks for
 * confirmation before leaving.
 */
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class CampaignStages : MonoBehaviour
    {
        [Dependency]
        private Gui _gui;
        [Dependency]
        private CommandProcessor _commandProcessor;
        [Dependency]
        private GameBBMediator _gameBbMediator;
        [Dependency]
        private DefinitionsComponent _definitions;
        [Dependency]
        private PestelLib.SharedLogic.SharedLogicCore _sharedLogic;

        private CampaignStagesContext _viewModel;

        void Start()
        {
            ContainerHolder.Container.BuildUp(this);

            _viewModel = new CampaignStagesContext(this);
            GetComponent<UiData.UIRootContext>().SetContext(_viewModel);
            UpdateData();
        }

        public void UpdateData()
        {
        }

        [BindableMethod]
        public void Cancel()
        {
            // Shows a yes/cancel box using localization keys. Confirming switches to
            // CampaignMMXScreen, and cancelling does nothing.
            MessageBoxScreen.Show("campaign_fixture_give_up_caption", "campaign_fixture_give_up_description", "common_yes", "common_cancel", () => _gui.Show<CampaignMMXScreen>(), () => {}, null, "CoachQuestionScreen");
        }
    }
}
