// Stand-in for Plugin.InAppBilling (Android); not the real library. The store is reachable but
// nothing is paid: no purchases, and a purchase attempt returns a failed, unpaid purchase. Only a
// test's own call (InAppBillingImplementation.AddTestPurchase) puts a purchase there, and a purchase
// attempt of that product then returns it.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Plugin.InAppBilling.Abstractions;

namespace Plugin.InAppBilling.Abstractions
{
    public enum ItemType
    {
        InAppPurchase,
        Subscription
    }

    public enum PurchaseState
    {
        Purchased,
        Canceled,
        Refunded,
        Purchasing,
        Failed
    }

    public class InAppBillingPurchase
    {
        public string Id { get; set; }
        public string ProductId { get; set; }
        public string PurchaseToken { get; set; }
        public PurchaseState State { get; set; }

        public override string ToString()
        {
            return $"ProductId:{ProductId} | State:{State} | Id:{Id} | PurchaseToken:{PurchaseToken}";
        }
    }

    public interface IInAppBilling
    {
        bool InTestingMode { get; set; }
        Task<bool> ConnectAsync();
        Task DisconnectAsync();
        Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType);
        Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload);
        Task<InAppBillingPurchase> ConsumePurchaseAsync(string productId, string purchaseToken);
    }
}

namespace Plugin.InAppBilling
{
    public static class CrossInAppBilling
    {
        public static IInAppBilling Current { get; } = new InAppBillingImplementation();
    }

    public class InAppBillingImplementation : IInAppBilling
    {
        private static readonly List<KeyValuePair<ItemType, InAppBillingPurchase>> _purchases = new List<KeyValuePair<ItemType, InAppBillingPurchase>>();

        public bool InTestingMode { get; set; }

        /// <summary>
        /// Empty in this stub. In the plugin, this call from the activity's OnActivityResult
        /// completes a pending purchase.
        /// </summary>
        public static void HandleActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        /// <summary>Stand-in only: a test puts a purchase in the store.</summary>
        public static void AddTestPurchase(ItemType itemType, InAppBillingPurchase purchase)
        {
            lock (_purchases)
            {
                _purchases.Add(new KeyValuePair<ItemType, InAppBillingPurchase>(itemType, purchase));
            }
        }

        /// <summary>Stand-in only: a test empties the store.</summary>
        public static void ClearTestPurchases()
        {
            lock (_purchases)
            {
                _purchases.Clear();
            }
        }

        public Task<bool> ConnectAsync()
        {
            // Always succeeds in this stub, and InTestingMode is never read, while the plugin can
            // fail to connect to the store.
            return Task.FromResult(true);
        }

        public Task DisconnectAsync()
        {
            return Task.CompletedTask;
        }

        public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType)
        {
            lock (_purchases)
            {
                return Task.FromResult<IEnumerable<InAppBillingPurchase>>(_purchases.Where(p => p.Key == itemType).Select(p => p.Value).ToList());
            }
        }

        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload)
        {
            lock (_purchases)
            {
                var purchase = _purchases.FirstOrDefault(p => p.Key == itemType && p.Value.ProductId == productId).Value;
                AndroidHost.Log("I/InAppBilling: purchase " + productId + (purchase == null ? " not paid" : " " + purchase.State));
                return Task.FromResult(purchase ?? new InAppBillingPurchase { ProductId = productId, State = PurchaseState.Failed });
            }
        }

        public Task<InAppBillingPurchase> ConsumePurchaseAsync(string productId, string purchaseToken)
        {
            lock (_purchases)
            {
                var consumed = _purchases.FirstOrDefault(p => p.Value.ProductId == productId && p.Value.PurchaseToken == purchaseToken);
                _purchases.Remove(consumed);
                return Task.FromResult(consumed.Value);
            }
        }
    }
}
