/*
 * Holds an active subscription's ids, plan, dates and service provider. The dates and ids are
 * plain strings, so date arithmetic needs parsing first, and User is untyped.
 */
namespace AlreRia.Core.Data
{
    public interface IActiveSubscription
    {
        string SubscriptionId { get; set; }
        string UserId { get; set; }
        string SubscriptionPlanId { get; set; }
        string SubscriptionPlan { get; set; }
        object User { get; set; }
        string StartDate { get; set; }
        string EndDate { get; set; }
        string ServiceProviderId { get; set; }
        Api.Models.Subscription.ServiceProvider ServiceProvider { get; set; }
    }
}
