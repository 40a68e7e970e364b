/*
 * Request body carrying a single message text for the service provider.
 */
namespace AlreRia.Core.Api.Models
{
    public class CallServiceProviderRequest
    {
        public string Message { get; set; }
    }
}
