/*
 * Describes a service provider by id and name, with one provider name kept as a constant.
 */
namespace AlreRia.Core.Api.Models
{
    public class ServiceProviderDto
    {
        public const string AXIUS = "Axius";
        public int ServiceProviderId { get; set; }
        public string Name { get; set; }
    }
}
