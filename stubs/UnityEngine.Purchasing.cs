// Stand-in for the billing service (namespace UnityEngine.Purchasing): a store that gives no
// product metadata and answers every purchase unpaid. Only a test's own call may set Paid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ProductMetadata
    {
        public string localizedPriceString;
    }

    public class PurchaseEventArgs
    {
    }

    public static class StandInStore
    {
        /// <summary>Metadata the store reports per product id; the store reports none.</summary>
        public static readonly Dictionary<string, ProductMetadata> Metadata = new Dictionary<string, ProductMetadata>();

        /// <summary>Whether a purchase is paid; false, and only a test may change it.</summary>
        public static bool Paid;

        public static void Purchase(string productId, Action<bool, PurchaseEventArgs, string> finished)
        {
            if (Paid)
                finished(true, new PurchaseEventArgs(), null);
            else
                finished(false, null, "unpaid");
        }
    }
}
