/*
 * Records a subscription payment attempt: token, subscription id, source, success flag and
 * transaction data as text.
 */
namespace AlreRia.Core.Api.Models.Subscription
{
    public class SubscriptionPayments
    {
        public string Token { get; set; }
        public string SubscriptionId { get; set; }
        public string Source { get; set; }
        public bool IsSuccessful { get; set; }
        public string TransactionData { get; set; }
    }
}
