/*
 * Holds the mutable profile of the signed-in account: identity, roles, service-provider and
 * subscription details, notification and rescan flags, and loyalty points. FillFromResponse copies
 * a server GetBuildingsResponse into the object, and every other member is a plain settable
 * property.
 */
using AlreRia.Core.Api.Models;
using AlreRia.Core.Api.Models.Subscription;

namespace AlreRia.Core.Data
{
    public interface IAccountInfoData
    {
        int Id { get; set; }

        string Email { get; set; }
        string Name { get; set; }
        string Image { get; set; }
        string Description { get; set; }

        /// <summary>
        /// Nullable, so an account can have no service provider id at all, separately from the
        /// ServiceProviderSetuped flag.
        /// </summary>
        int? ServiceProviderId { get; set; }
        bool ServiceProviderSetuped { get; set; }

        string BaseDescriptionForServiceProviderView { get; set; }
        string BaseDescriptionForMainView { get; set; }

        SubscriptionDto SubscriptionDto { get; set; }
        string UserId { get; set; }
        string[] Roles { get; set; }

        /// <summary>
        /// Devices that user cannot connect
        /// </summary>
        string[] WiFiFailedDevices { get; set; }

        bool AllowNotification { get; set; }

        bool IsProtected { get; set; }
        bool AllowRescan { get; set; }

        /// <summary>
        /// Fills this object from the payload that IApiManager.GetAccountInfo and UpdateUserProfile
        /// return.
        /// </summary>
        void FillFromResponse(GetBuildingsResponse dto);

        int LoyaltyPoints { get; set; }
        System.DateTime? AkitaLastStateOffAt { get; set; }
    }
}
