/*
 * Store wrapper: callers assign callbacks for products loaded and for purchase begin, success and
 * failure, then call Buy or RestoreTransactions. The callbacks are settable properties rather than
 * events, so each assignment replaces the previous handler.
 */
using System;
using System.Collections.Generic;

namespace Billing
{
    internal interface IBilling
    {
        Action<List<MarketProduct>> OnLoadProductsDidFinished { get; set; }

        Action<string> OnPurchaseComplete { get; set; }

        Action<string> OnPurchaseFail { get; set; }

        Action OnPurchaseBegin { get; set; }

        void Buy(string id);

        void RestoreTransactions();

        List<MarketProduct> GetProducts();
    }
}
