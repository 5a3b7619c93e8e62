// Stand-in for the Prime31 in-app purchase plug-in (not Prime31): a store that answers unpaid.
// The purchase callback fails and there are no purchased items; only a test's own call (Store.paid = true)
// makes it answer paid.
using System;
using System.Collections.Generic;

namespace Prime31
{
    public class IAPProduct
    {
        public string productId;
        public override string ToString() { return productId; }
    }

    public static class Store
    {
        public static bool paid;
    }

    public static class IAP
    {
        public static List<IAPProduct> androidPurchasedItems = new List<IAPProduct>();

        public static void init(string androidPublicKey) { }

        public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
        {
            List<IAPProduct> products = new List<IAPProduct>();
            foreach (string sku in androidSkus ?? new string[0]) products.Add(new IAPProduct { productId = sku });
            completionHandler(products);
        }

        public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler)
        {
            if (Store.paid) { androidPurchasedItems.Add(new IAPProduct { productId = productId }); completionHandler(true, ""); }
            else completionHandler(false, "purchase failed: not paid");
        }
    }

    public static class Utils
    {
        public static void logObject(object obj) { Console.WriteLine(obj); }
    }
}

// client_ID.cs only says `using P31RestKit;`: the namespace needs one type to exist
namespace P31RestKit
{
    public class RestKit { }
}
