/*
 * Wraps a service provider record with account info data for the service providers view model.
 */
using AlreRia.Core.Api.Models;

using AlreRia.Core.ViewModels;
using AlreRia.Core.Data;

namespace AlreRia.Core.Api.Models.ServiceProviders
{
    public class ServiceProviderModel
    {
        private readonly ServiceProvidersViewModel _parent;

        public ServiceProviderDto Dto { get; set; }

        public IAccountInfoData AccountInfoData { get; set; }
        public ServiceProviderModel(ServiceProviderDto dto, ServiceProvidersViewModel parent, IAccountInfoData accountInfoData)
        {
            _parent = parent;
            Dto = dto;
            // The as cast keeps the value only when it is an AccountInfoData instance; any other
            // IAccountInfoData implementation, or null, leaves the property null.
            AccountInfoData = accountInfoData as AccountInfoData;
        }
    }
}
