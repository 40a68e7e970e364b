/*
 * Describes a plan's id, name, price and length in days; FreeDaysPlan holds the name of the
 * free-days plan.
 */
namespace AlreRia.Core.Api.Models.Subscription
{
    public class SubscriptionPlan
    {
        public const string FreeDaysPlan = "FreeDays";

        public int SubscriptionPlanId { get; set; }
        public string Name { get; set; }
        

        public float Amount { get; set; }
        public int Days { get; set; }
    }
}
