namespace Billing
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using PestelLib.ServerClientUtils;
    using PestelLib.SharedLogic;
    using PestelLib.SharedLogic.Defs;
    using PestelLib.SharedLogicClient;
    using S;
    using UnityDI;
    using UnityEngine;
    using UnityEngine.Purchasing;
    using UnityEngine.Purchasing.Security;

    /// <summary>
    /// Billing through Unity Purchasing. Store references are static, so they are shared by all
    /// instances, and a later instance skips initialization in Start.
    /// </summary>
    public class IOSBilling : MonoBehaviour, IBilling, IStoreListener
    {
        #region Fields
        [Dependency] private SharedLogicCore _sharedLogicCore;
        [Dependency] private RequestQueue _requestQueue;
        [Dependency] private Definitions _definitions;
        [Dependency] private Fencing.IFencingStats _fencingStats;
        [Dependency] private CommandProcessor _commandProcessor;

        private List<SKProduct> _skProducts;
        /// <summary>
        /// Set only in OnInitialized; IsInitialized requires both references.
        /// </summary>
        private static IStoreController m_StoreController;
        private static IExtensionProvider m_StoreExtensionProvider;
        private List<MarketProduct> _products = new List<MarketProduct>();
        #endregion

        #region IinAppBilling implementations
        public Action<List<MarketProduct>> OnLoadProductsDidFinished { get; set; }
        public Action<string> OnPurchaseComplete { get; set; }
        public Action<string> OnPurchaseFail { get; set; }
        public Action OnPurchaseBegin { get; set; }
        #endregion

        #region IinAppBilling implementation
        void Start()
        {
            UnityDI.ContainerHolder.Container.BuildUp(this);

            // If we haven't set up the Unity Purchasing reference
            if (m_StoreController == null)
            {
                // BuildUp must come first, because InitializePurchasing reads _definitions.
                InitializePurchasing();
            }
        }

        public void Buy(string id)
        {
            if (OnPurchaseBegin != null)
            {
                OnPurchaseBegin();
            }
            BuyProductID(id);
        }

        public void RestoreTransactions()
        {
            RestorePurchases();
        }

        /// <summary>
        /// Does nothing on non-Apple platforms. Restored items arrive through ProcessPurchase like
        /// new ones, so they are validated, credited and registered again.
        /// </summary>
        public void RestorePurchases()
        {
            if (!IsInitialized())
            {
                global::Debug.LogError("RestorePurchases FAIL. Not initialized.");
                return;
            }

            // If we are running on an Apple device ... 
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                // ... begin restoring purchases

                // Fetch the Apple store-specific subsystem.
                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
                // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
                apple.RestoreTransactions((result) =>
                {
                    // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                    // no purchases are available to be restored.
                });
            }
            else
            {
                // We are not running on an Apple device. No work is necessary to restore purchases.
            }
        }

        public List<MarketProduct> GetProducts()
        {
            return _products;
        }
        #endregion

        #region Listeners
        public void PurchaseComplete(PurchaseEventArgs e)
        {
            bool validPurchase = true;

            // Built for each purchase from the Google Play and Apple tangle data. The receipt's
            // bundle id must match Application.identifier.
            var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(),
                Application.identifier);
            try
            {
                var result = validator.Validate(e.purchasedProduct.receipt);
            }
            catch (IAPSecurityException reason)
            {
                // Only IAPSecurityException is caught. Any other exception from Validate
                // propagates out of ProcessPurchase.
                global::Debug.LogError("Invalid receipt, not unlocking content " + reason);
                validPurchase = false;
            }

            // Matches the sku keys, which OnInitialized also takes from storeSpecificId.
            var productId = e.purchasedProduct.definition.storeSpecificId;
            if (validPurchase)
            {
                ApplyPurchase(productId);
            }
            else
            {
                PurchaseFailed(productId);
            }
        }

        private void ApplyPurchase(string productId)
        {
            // Listeners are notified before the lookup, so they hear of the purchase even when the
            // product is not found and no command or payment follows.
            if (OnPurchaseComplete != null)
            {
                OnPurchaseComplete(productId);
            }

            var product = _products.FirstOrDefault(x => x.sku == productId);
            if (product == null)
            {
                global::Debug.LogError("Can't find SKProduct with id = " + productId);
                return;
            }

            var login = _sharedLogicCore.Context.Queries.PlayerName;
            // This field holds localizedPrice as an invariant-culture decimal string, e.g. "4.99",
            // and is parsed back with the same culture.
            var sum = float.Parse(product.price_amount_micros, CultureInfo.InvariantCulture);
            var cur = product.price_currency_code;

            // The command runs before the payment is reported.
            _commandProcessor.ExecuteCommand(new CommandBuyMoney { PacketId = productId });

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

        public void PurchaseFailed(string productId)
        {
            if (OnPurchaseFail != null)
            {
                OnPurchaseFail(productId);
            }
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            global::Debug.LogError("OnInitializeFailed InitializationFailureReason:" + error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            PurchaseComplete(e);
            // Returned even when validation failed, so the store will not deliver this transaction
            // again.
            return PurchaseProcessingResult.Complete;
        }

        /// <summary>
        /// The failure reason is dropped. Listeners get only the store id.
        /// </summary>
        public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
        {
            PurchaseFailed(i.definition.storeSpecificId);
        }

        // Store Listeners
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // Purchasing has succeeded initializing. Collect our Purchasing references.
            m_StoreController = controller;
            m_StoreExtensionProvider = extensions;

            // Appends without clearing, so a repeated OnInitialized would add duplicate entries.
            for (int i = 0; i < controller.products.all.Length; i++)
            {
                Product product = controller.products.all[i];
                _products.Add(new MarketProduct
                {
                    description = product.metadata.localizedDescription,
                    price = product.metadata.localizedPriceString,
                    price_currency_code = product.metadata.isoCurrencyCode,
                    sku = product.definition.storeSpecificId,
                    title = product.metadata.localizedTitle,
                    price_amount_micros = product.metadata.localizedPrice.ToString(CultureInfo.InvariantCulture)
                });
            }

            if (OnLoadProductsDidFinished != null)
            {
                OnLoadProductsDidFinished(_products);
            }
        }
        #endregion

        #region Init
        public void InitializePurchasing()
        {
            // If we have already connected to Purchasing ...
            if (IsInitialized())
            {
                // ... we are done here.
                return;
            }

            // Create a builder, first passing in a suite of Unity provided stores.
            var module = StandardPurchasingModule.Instance();
            // Affects only the fake store, which is used where no real store is available.
            module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;
            var builder = ConfigurationBuilder.Instance(module);

            // Add a product to sell / restore by way of its identifier, associating the general identifier
            // with its store-specific identifiers.
            var ids = _definitions.BankCards.Select(x => x.Id).ToArray();
            for (int i = 0; i < ids.Length; i++)
            {
                // Every BankCards id is registered as Consumable, so each can be bought again. The
                // ids are used unchanged as store ids.
                builder.AddProduct(ids[i], ProductType.Consumable);
            }

            // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
            // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
        }

        private bool IsInitialized()
        {
            // Only say we are initialized if both the Purchasing references are set.
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        /// <summary>
        /// If purchasing is not initialized, or the product is missing or unavailable, nothing
        /// happens. Buy has then already raised OnPurchaseBegin, with no complete or fail callback
        /// to follow.
        /// </summary>
        void BuyProductID(string productId)
        {
            // If Purchasing has been initialized ...
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                    // asynchronously.
                    m_StoreController.InitiatePurchase(product);
                }
                // Otherwise ...
                else
                {
                }
            }
            // Otherwise ...
            else
            {
            }
        }
        #endregion
    }
}
