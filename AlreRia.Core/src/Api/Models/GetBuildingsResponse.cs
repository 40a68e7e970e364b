using System;

namespace AlreRia.Core.Api.Models
{
    /// <summary>
    /// Account info as api/account/info and the profile update return it; Host is the base for
    /// every relative request.
    /// </summary>
    public class GetBuildingsResponse
    {
        public string Host { get; set; }
        public string Name { get; set; }
        public AccountInfoDto User { get; set; }
        public string[] WiFiFailedDevices { get; set; }
        public bool IsNew { get; set; }
        public bool IsProtected { get; set; }
        public bool AllowRescan { get; set; }
        public string Image { get; set; }
        public string UserId { get; set; }
        public string[] Roles { get; set; }
        public DateTime? AkitaLastStateOffAt { get; set; }
        public int LoyaltyPoints { get; set; }
        public int? ServiceProviderId { get; set; }
        public ServiceProviderDto ServiceProvider { get; set; }
        public Subscription.ActiveSubscription ActiveSubscription { get; set; }
    }
}
