/*
 * Simulates billing without a store. One second after Start, it builds a product list from the
 * bank card definitions and reports it through OnLoadProductsDidFinished. Buy raises
 * OnPurchaseBegin and starts a coroutine. One second later, that coroutine reports the id as
 * purchased and registers a fixed payment of 155 RUR with the server.
 */
namespace Billing
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using S;
    using PestelLib.SharedLogic.Defs;
    using PestelLib.ServerClientUtils;
    using UnityDI;
    using UnityEngine;

    public class DebugBilling : MonoBehaviour, IBilling
    {
        [Dependency]
        PestelLib.SharedLogic.SharedLogicCore _sharedLogicCore;
        [Dependency]
        private RequestQueue _requestQueue;
        [Dependency]
        private Definitions _definitions;

        private int _buyNumber;

        private List<MarketProduct> _productList;
        public Action<List<MarketProduct>> OnLoadProductsDidFinished { get; set; }
        public Action<string> OnPurchaseComplete { get; set; }
        public Action<string> OnPurchaseFail { get; set; }
        public Action OnPurchaseBegin { get; set; }

        /// <summary>
        /// Until the one-second wait ends, _productList is null, so GetProducts returns null during
        /// that time.
        /// </summary>
        private IEnumerator Start()
        {
            ContainerHolder.Container.BuildUp(this);

            yield return new WaitForSeconds(1);

            _productList = new List<MarketProduct>();

            foreach (BankCardsDef itemProduct in _definitions.BankCards)
            {
                // The price is tagged as fake by appending "DBG", so a Price of 99 becomes
                // "99DBG".
                _productList.Add(new MarketProduct { sku = itemProduct.Id, price = itemProduct.Price + "DBG" });
            }
			
            if (OnLoadProductsDidFinished != null)
            {
                OnLoadProductsDidFinished(_productList);
            }
        }

        public void Buy(string id)
        {
            if (OnPurchaseBegin != null)
            {
                OnPurchaseBegin();
            }

            StartCoroutine(DebugBuy(id));
        }

        /// <summary>
        /// The purchase always succeeds, and the amount and currency sent are constants rather than
        /// the product's price.
        /// </summary>
        private IEnumerator DebugBuy(string id)
        {
            yield return new WaitForSeconds(1);

            OnPurchaseComplete(id);

            //Send Analytics to server
            _requestQueue.SendRequest(new Request
            {
                RegisterPayment = new RegisterPayment
                {
                    userName = _sharedLogicCore.Context.Queries.PlayerName, paymentAmountLocal = 155f, paymentCurrency = "RUR"
                }
            }, (response, collection) => { });
        }

        public void RestoreTransactions()
        {
			
        }

        public List<MarketProduct> GetProducts()
        {
            return _productList;
        }
    }
}
