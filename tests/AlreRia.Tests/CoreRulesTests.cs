/*
 * Checks three core rules without going through the UI: the device-state colour converter, the
 * name fallback of the risk-device converter, and how AccountInfoData copies a buildings response.
 * Both converters are called through the shared Convert helper. The account test calls
 * FillFromResponse twice on one instance to show which fields a second, sparser response
 * overwrites and which ones it leaves in place.
 */
using System;
using System.Globalization;
using AlreRia.Core.Api.Models;
using AlreRia.Core.Api.Models.Alerts;
using AlreRia.Core.Converters;
using AlreRia.Core.Data;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.UI;
using Xunit;

namespace AlreRia.Tests
{
    public class CoreRulesTests
    {
        /// <summary>
        /// Calls the converter the way a binding would. The invariant culture keeps results
        /// independent of the machine's locale, and the target type is object with no parameter.
        /// </summary>
        private static object Convert(IMvxValueConverter converter, object value)
        {
            return converter.Convert(value, typeof(object), null, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void DeviceStateColourIsOrangeOnlyWhenOff()
        {
            // Only the red channel is compared. OFF must give full red (0xff) and IDLE must give
            // 0x65, which is enough to tell the two colours apart.
            Assert.Equal(0xff, ((MvxColor)Convert(new DeviceStateColorValueConverter(), DeviceState.OFF)).R);
            Assert.Equal(0x65, ((MvxColor)Convert(new DeviceStateColorValueConverter(), DeviceState.IDLE)).R);
        }

        [Fact]
        public void RiskDeviceNameFallsBackFromNameToVendorToMacToSerial()
        {
            var converter = new RiskDeviceNameTextValueConverter();
            var alert = new AlertDto
            {
                Device = new DeviceDto { Name = "", MacAddress = "aa:bb", Vendor = new Vendor { Name = "Acme" } },
                AlreRiaDevice = new AlreRiaDeviceDto { SerialNumber = "SN1" }
            };
            // The device name is empty rather than null, and the expected result shows that an
            // empty name counts as missing, so the vendor name is used.
            Assert.Equal("Acme", Convert(converter, alert));
            alert.Device.Vendor.Name = null;
            // With the vendor name gone, the MAC address is next in line.
            Assert.Equal("aa:bb", Convert(converter, alert));
            alert.Device = null;
            // With no device at all, the expected text is the serial number behind a fixed prefix
            // and a colon.
            Assert.Equal("Akita:SN1", Convert(converter, alert));
        }

        [Fact]
        public void FillFromResponseCopiesTheAccountAndKeepsTheLastProviderName()
        {
            var data = new AccountInfoData();
            data.FillFromResponse(new GetBuildingsResponse
            {
                User = new AccountInfoDto { Name = "Ann", Email = "ann@example.org", AllowPushNotifications = true },
                IsProtected = true,
                LoyaltyPoints = 3,
                Roles = new[] { "Admin" },
                ServiceProvider = new ServiceProviderDto { Name = "Axius" }
            });
            Assert.Equal(("Ann", "ann@example.org", true, true, 3), (data.Name, data.Email, data.AllowNotification, data.IsProtected, data.LoyaltyPoints));
            Assert.True(data.ServiceProviderSetuped);

            // This response has a user but no service provider, so ServiceProviderSetuped turns
            // false. The main-view text still holds the earlier provider's name, and the
            // description falls back to fixed text.
            data.FillFromResponse(new GetBuildingsResponse { User = new AccountInfoDto { Name = "Ann" } });
            Assert.False(data.ServiceProviderSetuped);
            Assert.Equal("Axius", data.BaseDescriptionForMainView);
            Assert.Equal("for Service Providers", data.Description);
        }
    }
}
