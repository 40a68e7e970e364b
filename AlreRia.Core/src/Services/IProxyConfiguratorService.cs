/*
 * Returns an HttpMessageHandler, which an HttpClient can be constructed with.
 */
using System.Net.Http;

namespace AlreRia.Core.Services
{
    public interface IProxyConfiguratorService
    {
        HttpMessageHandler Configure();
    }
}
