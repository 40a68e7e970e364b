/*
 * Describes a user's current subscription, implementing IActiveSubscription, with plan, start and
 * end dates as strings, and the provider. ServiceProvider here is a small record of id, name and
 * logo.
 */
using AlreRia.Core.Data;

namespace AlreRia.Core.Api.Models.Subscription
{
    public class ActiveSubscription: IActiveSubscription
    {
        public string SubscriptionId { get; set; }
        public string UserId { get; set; }
        public string SubscriptionPlanId { get; set; }
        public string SubscriptionPlan { get; set; }
        public object User { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        /// <summary>
        /// A string here, while the nested ServiceProvider keeps its id as an int.
        /// </summary>
        public string ServiceProviderId { get; set; }
        public ServiceProvider ServiceProvider { get; set; }
    }

    public class ServiceProvider
    {
        public int ServiceProviderId { get; set; }
        public string Name { get; set; }
        public string Logo { get; set; }
    }
}
