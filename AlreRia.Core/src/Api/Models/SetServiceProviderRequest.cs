/*
 * Request body choosing a service provider by id and name.
 */
namespace AlreRia.Core.Api.Models
{
public class SetServiceProviderRequest
{
    public int ServiceProviderId { get; set; }
    public string ServiceProviderName { get; set; }
}

   
}
