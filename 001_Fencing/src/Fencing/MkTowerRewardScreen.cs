/*
 * Creates the tower reward view model on Awake, points its Model back at the screen and attaches
 * it to the UI root on the same object.
 */
using UiData;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class MkTowerRewardContext : Context, IModelReference
    {
        public MkTowerRewardContext()
        {
        }

        private readonly Property<int> _privateTowerMoney = new Property<int>();
        public Property<int> TowerMoneyProperty { get { return _privateTowerMoney; } }
        /// <summary>
        /// TowerLevel reads and writes TowerMoneyProperty, so bindings see it under that property
        /// name.
        /// </summary>
        public int TowerLevel { get { return TowerMoneyProperty.GetValue(); } set { TowerMoneyProperty.SetValue(value); } }

        public object Model { get; set; }
    }

    public class MkTowerRewardScreen : MonoBehaviour
    {
        private MkTowerRewardContext _viewModel;

        private void Awake()
        {
            _viewModel = new MkTowerRewardContext();
            _viewModel.Model = this;
            GetComponent<UIRootContext>().SetContext(_viewModel);

        }

    }
}
