/*
 * Request body subscribing to a plan by id with a token.
 */
namespace AlreRia.Core.Api.Models.Subscription
{
    public class SubscriptionRequest
    {
        public string PlanId { get; set; }
        public string Token { get; set; }
    }
}
