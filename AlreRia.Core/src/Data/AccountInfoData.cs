/*
 * Holds the signed-in account's profile and service-provider details as bindable properties that
 * raise change notifications through SetProperty. FillFromResponse copies a GetBuildingsResponse
 * into them through the setters, so views bound to this object refresh after each response. The
 * three description texts start with fixed defaults and are replaced by the provider name when the
 * response carries one. Id and ServiceProviderId are plain properties with no change notification.
 */
using AlreRia.Core.Api.Models;
using AlreRia.Core.Api.Models.Subscription;
using MvvmCross.Core.ViewModels;
using System;

namespace AlreRia.Core.Data
{
    /// <summary>
    /// SetProperty notifies bound views only when the new value differs from the stored one.
    /// </summary>
    public class AccountInfoData : MvxNotifyPropertyChanged, IAccountInfoData
    {
        private string[] _wiFiFailedDevices;
        public string[] WiFiFailedDevices
        {
            get => _wiFiFailedDevices;
            set => SetProperty(ref _wiFiFailedDevices, value, nameof(WiFiFailedDevices));
        }

        private string _email = "";
        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value, propertyName: nameof(Email));
        }
        /// <summary>
        /// Not written by FillFromResponse; stays an empty string until assigned elsewhere.
        /// </summary>
        private string _userName = "";
        public string UserName
        {
            get => _userName;
            set => SetProperty(ref _userName, value, propertyName: nameof(UserName));
        }
        /// <summary>
        /// Plain auto-properties: assigning them raises no change notification, and
        /// FillFromResponse never sets Id.
        /// </summary>
        public int Id { get; set; }
        public int? ServiceProviderId { get; set; }

        private bool _allowRescan;
        private bool _isNew;
        private bool _isProtected;
        public bool IsNew
        {
            get => _isNew;
            set => SetProperty(ref _isNew, value, propertyName: nameof(IsNew));
        }
        public bool IsProtected
        {
            get => _isProtected;
            set => SetProperty(ref _isProtected, value, propertyName: nameof(IsProtected));
        }

        private int _loyaltyPoints;

        private string _name = "";
        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value, propertyName: nameof(Name));
        }

        /// <summary>
        /// This default is shown until a response arrives and is restored by every response whose
        /// provider name is null, empty or whitespace.
        /// </summary>
        private string _description = "for Service Providers";
        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value, propertyName: nameof(Description));
        }

        private bool _serviceProviderSetuped = false;
        public bool ServiceProviderSetuped
        {
            get => _serviceProviderSetuped;
            set => SetProperty(ref _serviceProviderSetuped, value, propertyName: nameof(ServiceProviderSetuped));
        }

        /// <summary>
        /// Unlike Description, this default is only used until a provider name arrives; later
        /// responses without one keep the last name.
        /// </summary>
        private string _baseDescriptionForServiceProviderView = "Service Provider Name";
        public string BaseDescriptionForServiceProviderView
        {
            get => _baseDescriptionForServiceProviderView;
            set => SetProperty(ref _baseDescriptionForServiceProviderView, value, propertyName: nameof(BaseDescriptionForServiceProviderView));
        }

        private string _baseDescriptionForMainView = "AlreRia";
        public string BaseDescriptionForMainView
        {
            get => _baseDescriptionForMainView;
            set => SetProperty(ref _baseDescriptionForMainView, value, propertyName: nameof(BaseDescriptionForMainView));
        }

        private string _image = string.Empty;
        public string Image
        {
            get => _image;
            set => SetProperty(ref _image, value, propertyName: nameof(Image));
        }

        private DateTime? _akitaLastStateOffAt;
        public DateTime? AkitaLastStateOffAt
        {
            get => _akitaLastStateOffAt;
            set => SetProperty(ref _akitaLastStateOffAt, value, propertyName: nameof(AkitaLastStateOffAt));
        }

        private SubscriptionDto _subscriptionDto;
        public SubscriptionDto SubscriptionDto
        {
            get => _subscriptionDto;
            set => SetProperty(ref _subscriptionDto, value, propertyName: nameof(SubscriptionDto));
        }

        private string _userId;
        public string UserId
        {
            get => _userId;
            set => SetProperty(ref _userId, value, propertyName: nameof(UserId));
        }

        private string[] _roles;
        public string[] Roles
        {
            get => _roles;
            set => SetProperty(ref _roles, value, propertyName: nameof(Roles));
        }

        public int LoyaltyPoints
        {
            get => _loyaltyPoints;
            set => SetProperty(ref _loyaltyPoints, value, propertyName: nameof(LoyaltyPoints));
        }

        private bool _allowNotification;
        public bool AllowNotification
        {
            get => _allowNotification;
            set => SetProperty(ref _allowNotification, value, propertyName: nameof(AllowNotification));
        }

        public bool AllowRescan
        {
            get => _allowRescan;
            set => SetProperty(ref _allowRescan, value, propertyName: nameof(AllowRescan));
        }

        /// <summary>
        /// Precondition: dto and dto.User must not be null, since both are dereferenced directly;
        /// dto.ServiceProvider may be null and is read through null-conditional access.
        /// </summary>
        public void FillFromResponse(GetBuildingsResponse dto)
        {
            // Arrays from the response are stored by reference, so later changes to them show
            // through here without a notification.
            WiFiFailedDevices = dto.WiFiFailedDevices;

            Name = dto.User.Name;
            Email = dto.User.Email;

            IsNew = dto.IsNew;
            IsProtected = dto.IsProtected;
            AllowRescan = dto.AllowRescan;

            Image = dto.Image;
            UserId = dto.UserId;
            Roles = dto.Roles;

            AkitaLastStateOffAt = dto.AkitaLastStateOffAt;
            LoyaltyPoints = dto.LoyaltyPoints;

            // Written directly, so views bound to ServiceProviderId are not told of the change.
            this.ServiceProviderId = dto.ServiceProviderId;

            // Uses IsNullOrEmpty while the description texts below use IsNullOrWhiteSpace, so a
            // provider name of three spaces sets this to true yet leaves Description at for
            // Service Providers.
            ServiceProviderSetuped = !string.IsNullOrEmpty(dto.ServiceProvider?.Name);

            this.AllowNotification = dto.User.AllowPushNotifications;

            // The fallback reads the current field and not the initial literal. Once a provider
            // name has been applied, a later response without one keeps that old name instead of
            // reverting to "AlreRia".
            BaseDescriptionForMainView = !string.IsNullOrWhiteSpace(dto.ServiceProvider?.Name) ? dto.ServiceProvider.Name : this._baseDescriptionForMainView;
            // Unlike the other two texts, this falls back to the literal each time, so a response
            // without a provider name resets it.
            Description = !string.IsNullOrWhiteSpace(dto.ServiceProvider?.Name) ? dto.ServiceProvider.Name : "for Service Providers";
            BaseDescriptionForServiceProviderView = !string.IsNullOrWhiteSpace(dto.ServiceProvider?.Name) ? dto.ServiceProvider.Name : this._baseDescriptionForServiceProviderView;
        }
    }
}
