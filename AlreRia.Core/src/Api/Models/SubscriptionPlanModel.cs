/*
 * Describes a plan offer with name, id, billing interval and amount as strings, plus metadata
 * holding a name, a description and features of unspecified type.
 */
namespace AlreRia.Core.Api.Models
{
    public class SubscriptionPlanModel
    {
        public string Name { get; set; }
        public string Id { get; set; }
        public string Interval { get; set; }
        public string Amount { get; set; }
        public Metadata Metadata { get; set; }
    }

    public class Metadata
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public object Features { get; set; }
    }
}
