/*
 * Finds the device position by asking Android's LocationManager for a cached fix from each enabled
 * provider, and can open the system location settings. GetDeviceLocation first calls
 * CheckAccessForGeoLocation. It then registers a listener that ignores its callbacks, so that
 * providers keep requesting fixes, and reads the first non-null last known location. It stores
 * those coordinates in Constants and returns them as text. The manager and listener are kept in
 * fields so the listener can be unregistered after a result or on failure.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Locations;
using AlreRia.Core;
using AlreRia.Core.Services;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid;

namespace AlreRia.Droid.Services
{
    /// <summary>
    /// Geolocation service.
    /// </summary>
    public class GeolocationService : IGeolocationService
    {
        private readonly IMessageService _messageService;
        /// <summary>
        /// Held in fields rather than locals so the cleanup at the end of GetDeviceLocation can
        /// call RemoveUpdates on the same manager and listener.
        /// </summary>
        private LocationManager _locationManager;
        private DroidLocationListener _droidLocationListener;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:AlreRia.Droid.Services.GeolocationService"/> class.
        /// </summary>
        public GeolocationService(IMessageService messageService)
        {
            _messageService = messageService;
        }

        /// <summary>
        /// Gets the device location.
        /// </summary>
        /// <returns>The device location.</returns>
        public async Task<string> GetDeviceLocation()
        {
            try
            {
                // When neither the GPS nor the network provider is enabled, an empty string is
                // returned without registering any listener.
                if (!CheckAccessForGeoLocation())
                {
                    return string.Empty;
                }

                // Get the location manager
                _locationManager = (LocationManager)Android.App.Application.Context.GetSystemService(Context.LocationService);

                _droidLocationListener = new DroidLocationListener();

                // A minimum time and distance of 0 ask for GPS updates as often as the provider
                // can deliver them; results are read only through GetLastKnownLocation below.
                _locationManager.RequestLocationUpdates(LocationManager.GpsProvider, 0, 0, _droidLocationListener);

                // enabledOnly: true limits the loop to providers the user has switched on, and GPS
                // may appear in this list again.
                var acceptableLocationProviders = _locationManager.GetProviders(enabledOnly: true);

                foreach (var locationProvider in acceptableLocationProviders)
                {
                    // Each provider is also asked for updates every 100 ms with the same listener
                    // before its cached fix is read. The first provider with a non-null fix wins,
                    // so provider order decides which fix is used.
                    _locationManager.RequestLocationUpdates(locationProvider, 100, 0, _droidLocationListener);

                    var location = _locationManager.GetLastKnownLocation(locationProvider);

                    if (location != null)
                    {
                        _locationManager.RemoveUpdates(_droidLocationListener);

                        // The coordinates are also stored as strings in Constants. ToString uses
                        // the current culture, so the decimal separator can be a comma.
                        Constants.Latitude = location.Latitude.ToString();
                        Constants.Longitude = location.Longitude.ToString();

                        // Example: latitude 55.75 and longitude 37.61 give "55.75 37.61" under a
                        // culture that uses a dot as the decimal separator.
                        return string.Format("{0} {1}", location.Latitude, location.Longitude);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only written to the console, and execution then continues to the
                // cleanup below and the empty result.
                Console.WriteLine(ex);
            }

            // Reached when no enabled provider had a cached fix or an exception was caught;
            // updates are stopped before the empty result is returned.
            _locationManager.RemoveUpdates(_droidLocationListener);
            return string.Empty;
        }

        /// <summary>
        /// Checks the access for geo location.
        /// </summary>
        /// <returns><c>true</c>, if access for geo location was checked, <c>false</c> otherwise.</returns>
        public bool CheckAccessForGeoLocation()
        {
            try
            {
                // This checks only whether the GPS or the network provider is switched on; it does
                // not check location permissions.
                LocationManager locationManager = (LocationManager)Android.App.Application.Context.GetSystemService(Context.LocationService);

                if (locationManager.IsProviderEnabled(LocationManager.GpsProvider) ||
                    locationManager.IsProviderEnabled(LocationManager.NetworkProvider))
                {
                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                // Any failure, such as the system service being unavailable, reports no access.
                return false;
            }
        }

        public void OpenSettings()
        {
            try
            {
                var intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                // NewTask is needed because the settings screen is started from the application
                // context, not from an activity.
                intent.SetFlags(ActivityFlags.NewTask);
                Mvx.Resolve<IMvxAndroidGlobals>().ApplicationContext.StartActivity(intent);
            }
            catch (ActivityNotFoundException ex)
            {
                // If no activity handles the settings action, the error is logged and nothing
                // opens.
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Droid location listener.
        /// </summary>
        public class DroidLocationListener : Java.Lang.Object, ILocationListener
        {
            /// <summary>
            /// Raises the location changed event.
            /// </summary>
            /// <param name="location">Location.</param>
            public void OnLocationChanged(Location location)
            {
            }

            /// <summary>
            /// Raises the provider disabled event.
            /// </summary>
            /// <param name="provider">Provider.</param>
            public void OnProviderDisabled(string provider)
            {
            }

            /// <summary>
            /// Raises the provider enabled event.
            /// </summary>
            /// <param name="provider">Provider.</param>
            public void OnProviderEnabled(string provider)
            {
            }

            /// <summary>
            /// Raises the status changed event.
            /// </summary>
            /// <param name="provider">Provider.</param>
            /// <param name="status">Status.</param>
            /// <param name="extras">Extras.</param>
            public void OnStatusChanged(string provider, Availability status, Android.OS.Bundle extras)
            {
            }
        }
    }
}
