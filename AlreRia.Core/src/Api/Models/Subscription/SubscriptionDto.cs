using System;

namespace AlreRia.Core.Api.Models.Subscription
{
    /// <summary>
    /// A subscription of the account; an id above 0 is a valid one, and EndDate tells whether it
    /// still protects.
    /// </summary>
    public class SubscriptionDto
    {
        public int SubscriptionId { get; set; }
        public int SubscriptionPlanId { get; set; }
        public SubscriptionPlan SubscriptionPlan { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
