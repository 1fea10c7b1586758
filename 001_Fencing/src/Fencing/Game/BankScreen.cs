using System.Collections.Generic;
using Billing;
using PestelLib.UI;
using UiData;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The bank, where money is bought; Show opens it as a pop-up over the current screen. It lists
    /// the billing's products, and again when the store's list comes; buying hands the selected
    /// pack to the billing, whose completed purchase gives it.
    /// </summary>
    public class BankScreen : MonoBehaviour
    {
        [Dependency]
        private IBilling _billing;

        private BankContext _viewModel;

        public static void Show()
        {
            ContainerHolder.Container.Resolve<Gui>().Show<BankScreen>(GuiScreenType.Popup);
        }

        private void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
            _viewModel = new BankContext(this);
            GetComponent<UIRootContext>().SetContext(_viewModel);
            _billing.OnLoadProductsDidFinished = ShowProducts;
            ShowProducts(_billing.GetProducts());
        }

        private void ShowProducts(List<MarketProduct> products)
        {
            _viewModel.Products.Clear();
            foreach (var product in products)
            {
                _viewModel.Products.Add(new BankProductContext
                {
                    Id = product.sku,
                    Title = product.title,
                    Price = product.price
                });
            }
        }

        [BindableMethod]
        public void Buy()
        {
            if (_viewModel.Products.SelectedItem != null)
            {
                _billing.Buy(_viewModel.Products.SelectedItem.Id);
            }
        }
    }
}
