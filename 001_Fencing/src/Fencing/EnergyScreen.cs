/*
 * Energy popup that shows the three injected energy models (standard, PVP and the "MkEnergy" one)
 * with their refill costs. Start injects dependencies, builds the EnergyScreenContext and binds it
 * to UIRootContext, then copies each model's view model and its def's RefillCost into it. Wait
 * closes the popup through Gui.
 */
using UnityEngine;
using S;
using PestelLib.ServerClientUtils;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicClient;
using UnityDI;
using PestelLib.UI;
using UiData;
using ValbeVo;
using PestelLib.ClientConfig;

namespace Fencing
{
    public class EnergyScreen : MonoBehaviour
    {
        [Dependency] private Definitions _definitions;
        [Dependency] private CommandProcessor _commandProcessor;
        [Dependency] private SharedLogicCore _sharedLogicCore;
        [Dependency] private SharedTime _sharedTime;
        [Dependency] private Gui _Gui;
        [Dependency] private Config _config;

        private EnergyModel _model;
        private EnergyScreenContext _viewModel;

        [SerializeField]
        UnityEngine.Animation _warningEnergy;
        [SerializeField]
        UnityEngine.Animation _warningEnergyPVP;
        /// <summary>
        /// The three models are looked up by name in the container, so each registration name must
        /// match these strings.
        /// </summary>
        [Dependency("StandardEnergy")]
        EnergyModel _energyModel;
        [Dependency("PVPEnergy")]
        PVPEnergyModel _PVPEnergyModel;
        [Dependency("MkEnergy")]
        MkEnergyModel _mkEnergyModel;


        public EnergyModel EnergyModel { get { return _model; } set { _model = value; } }

        void Start()
        {
            // BuildUp must come before the reads below, since every energy model and the config
            // arrive through injection.
            ContainerHolder.Container.BuildUp(this);
            _viewModel = new EnergyScreenContext(this);
            GetComponent<UIRootContext>().SetContext(_viewModel);

            _viewModel.Energy = _energyModel.ViewModel;
            _viewModel.EnergyPVP = _PVPEnergyModel.ViewModel;
            _viewModel.EnergyMK = _mkEnergyModel.ViewModel;

            _viewModel.RefillCost = _energyModel.Def.RefillCost;
            _viewModel.RefillCostPVP = _PVPEnergyModel.Def.RefillCost;
            _viewModel.MkRefillCost = _mkEnergyModel.Def.RefillCost;

            // In debug UI mode the standard and PVP refills show a cost of 0, while the Mk refill
            // cost keeps its def value.
            if (_config.IsDebugUI)
            {
                _viewModel.RefillCost = 0;
                _viewModel.RefillCostPVP = 0;
            }
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) && _Gui.TopDialog.GetType() == typeof(EnergyScreen))
                Wait();
        }

        /// <summary>
        /// Closes this popup's game object through Gui; it is bound to the UI and is also reached
        /// from the Escape check in Update.
        /// </summary>
        [BindableMethod]
        public void Wait()
        {
            _Gui.Close(gameObject);
        }
    }
}
