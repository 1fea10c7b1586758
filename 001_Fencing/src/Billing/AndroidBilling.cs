/*
 * Connects a Java-side billing object to the IBilling events. Start injects dependencies and
 * fetches the Java singleton. If that object's initDone flag is set, Start asks it for the
 * products listed in the bank card definitions. LoadProductsDidFinished, PurchaseComplete and
 * PurchaseFail take JSON strings, turn them into MarketProduct objects and raise the matching
 * events. The Java reference stored by Start is used by OnInitComplete, so GetProducts and
 * OnInitComplete need Start to have run first. Completed purchases are also reported to the server
 * as a RegisterPayment request.
 */
namespace Billing
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Newtonsoft.Json;
    using PestelLib.SharedLogic.Defs;
    using PestelLib.ServerClientUtils;
    using PestelLib.SharedLogicClient;
    using S;
    using UnityDI;
    using UnityEngine;

    public class AndroidBilling : MonoBehaviour, IBilling
    {
        #region Fields
        [Dependency]
        private PestelLib.SharedLogic.SharedLogicCore _sharedLogicCore;
        [Dependency]
        private RequestQueue _requestQueue;
        [Dependency]
        private Definitions _definitions;
        [Dependency]
        private Fencing.IFencingStats fencingStats;

        private AndroidJavaObject _mrgsTestInstance;
        private List<MarketProduct> _products;
        #endregion

        #region IinAppBilling implementations
        public Action<List<MarketProduct>> OnLoadProductsDidFinished { get; set; }
        public Action<string> OnPurchaseComplete { get; set; }
        public Action<string> OnPurchaseFail { get; set; }
        public Action OnPurchaseBegin { get; set; }
        #endregion

        #region IinAppBilling implementation
        private void Start()
        {
            // BuildUp fills the [Dependency] fields, and it must run before OnInitComplete, which
            // reads _definitions.
            UnityDI.ContainerHolder.Container.BuildUp(this);
            // The using block disposes only the class wrapper; the instance returned by
            // getInstance is kept for later JNI calls.
            using (var mrgsTestInstance = new AndroidJavaClass("ru.mail.mrgservicetest.MRGSTest"))
            {
                _mrgsTestInstance = mrgsTestInstance.CallStatic<AndroidJavaObject>("getInstance");
                // When initDone is false, no product request is sent here; the request then waits
                // for a GetProducts call or an outside call to OnInitComplete.
                if (_mrgsTestInstance.Get<bool>("initDone"))
                {
                    OnInitComplete(string.Empty);
                }
            }
        }

        /// <summary>
        /// Only raises OnPurchaseBegin when a handler is set; the id is not passed on here.
        /// </summary>
        public void Buy(string id)
        {
            if (OnPurchaseBegin != null)
            {
                OnPurchaseBegin();
            }
        }

        public void RestoreTransactions()
        {
            global::Debug.LogError("RestoreTransactions doesn't implemented on Android");
        }

        /// <summary>
        /// Until a product list has arrived, each call sends the product request again and returns
        /// null, because only LoadProductsDidFinished fills _products.
        /// </summary>
        public List<MarketProduct> GetProducts()
        {
            if (_products == null)
            {
                OnInitComplete(String.Empty);
            }

            return _products;
        }

        #endregion

        #region Listeners
        /// <summary>
        /// Converts every bank card Id into a Java string array and calls the Java GetProducts
        /// method through raw JNI, passing the array as its single argument. The string parameter
        /// is ignored.
        /// </summary>
        public void OnInitComplete(string s)
        {
            var dirty = _definitions.BankCards.Select(x => x.Id).ToArray();
            IntPtr array = AndroidJNIHelper.ConvertToJNIArray(dirty);
            jvalue[] args = new jvalue[1];
            args[0].l = array;
            IntPtr voidMethodId = AndroidJNIHelper.GetMethodID(_mrgsTestInstance.GetRawClass(), "GetProducts");
            AndroidJNI.CallVoidMethod(_mrgsTestInstance.GetRawObject(), voidMethodId, args);
        }

        /// <summary>
        /// Replaces the cached list with the deserialized JSON array and then hands it to
        /// OnLoadProductsDidFinished.
        /// </summary>
        public void LoadProductsDidFinished(string productsJson)
        {
            _products = JsonConvert.DeserializeObject<List<MarketProduct>>(productsJson);
            if (OnLoadProductsDidFinished != null)
            {
                OnLoadProductsDidFinished(_products);
            }
        }

        /// <summary>
        /// Raises OnPurchaseComplete with the sku first, then registers the payment with the server
        /// and ignores the reply.
        /// </summary>
        public void PurchaseComplete(string productJson)
        {
            MarketProduct single = JsonConvert.DeserializeObject<MarketProduct>(productJson);
            if (OnPurchaseComplete != null)
            {
                OnPurchaseComplete(single.sku);
            }

            var login = _sharedLogicCore.Context.Queries.PlayerName;
            // price_amount_micros counts millionths of the currency unit, so "1990000" becomes
            // 1.99f. Int64.Parse throws on null or non-numeric text.
            var sum = Int64.Parse(single.price_amount_micros) / 1e6f;
            var cur = single.price_currency_code;
            _requestQueue.SendRequest(new Request
            {
                RegisterPayment = new RegisterPayment
                {
                    userName = login,
                    paymentAmountLocal = sum,
                    paymentCurrency = cur
                }
            }, (response, collection) => { });
        }

        public void PurchaseFail(string productJson)
        {
            MarketProduct single = JsonConvert.DeserializeObject<MarketProduct>(productJson);
            if (OnPurchaseFail != null)
            {
                OnPurchaseFail(single.sku);
            }
        }
        #endregion
    }
}
