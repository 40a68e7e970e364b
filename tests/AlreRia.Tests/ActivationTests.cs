using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using AlreRia.Backend;
using AlreRia.Core.Api;
using AlreRia.Core.Data;
using AlreRia.Core.ViewModels;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Xunit;

namespace AlreRia.Tests
{
    /// <summary>
    /// Onboarding and activation (J8-J12). A new Facebook account lands on the serial-number screen;
    /// from there a test opens the next screen as sign-up does once the account has registered the
    /// seed's free Akita T-13.
    /// </summary>
    public class ActivationTests
    {
        private const string Email = "new@test.example";

        private static AppSession NewAccount(Action<Akita> akita = null)
        {
            var app = new AppSession(s =>
            {
                var k = s.BySerial("T-13");
                k.ReportsAfterPolls = 0;
                akita?.Invoke(k);
            });
            app.Do("wifi AnnNet", "tap buttonFacebookLogin", "facebook " + Email);
            WaitFor(() => app.Text("tvWifi").EndsWith("(AnnNet)"));
            return app;
        }

        /// <summary>Opens the view model's screen for T-13, as the screen before it does.</summary>
        private static void Show<TViewModel>(AppSession app)
        {
            app.Store.BySerial("T-13").Owner = Email;
            app.Store.FindAccount(Email).IsNew = false;
            AndroidHost.Run(() =>
            {
                var connect = Mvx.Resolve<IConnectData>();
                connect.AlreRiaDeviceId = 13;
                connect.SerialNumber = "T-13";
                Mvx.Resolve<IMvxViewDispatcher>().ShowViewModel(new MvxViewModelRequest(typeof(TViewModel), null));
            });
            WaitFor(() => app.Top != "DeviceSerialNumberView");
        }

        private static void WaitFor(Func<bool> condition)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(clock.Elapsed.TotalSeconds < 15, "Timed out waiting");
                AndroidHost.WaitIdle(1000);
            }
        }

        [Fact]
        public void J12_ANewAccountAddsItsAkitaBySerialNumberAndGivesItThePhonesWifi()
        {
            using (var app = NewAccount())
            {
                Assert.Equal("DeviceSerialNumberView", app.Top);
                app.Do("type etAkitaNumber T-13", "tap eulAgreeswitch", "tap nextButton");
                Assert.Equal("Enter password for AnnNet", app.Text("alertMessageTextView"));
                app.Do("type edPassword wifi-pass", "dialog OK");
                Assert.Equal("LearnVideoView", app.Top);
                var akita = app.Store.BySerial("T-13");
                Assert.Equal((Email, "AnnNet", "wifi-pass"), (akita.Owner, akita.WifiName, akita.WifiPassword));
            }
        }

        [Fact]
        public void J8_TheVideoAndTheSlidesPageForwardAndBackAndEndOnConnecting()
        {
            using (var app = NewAccount())
            {
                Show<LearnVideoViewModel>(app);
                Assert.Equal("http://youtube.com/embed/Gl2sy4QXa-M", AndroidHost.Run(() => ((Android.Webkit.WebView)app.Find("webView1")).Url));
                app.Do("tap skipStepButton", "tap btnNext");
                Assert.Equal("Wait until the Akita joins your network.", app.Text("txtWizardText"));
                app.Do("tap btnSkip", "tap btnSkip");
                Assert.Equal("LearnVideoView", app.Top);
                app.Do("tap skipStepButton");
                Assert.Equal("Plug the Akita into your router and power it on.", app.Text("txtWizardText"));
                app.Do("tap btnNext", "tap btnNext");
                WaitFor(() => app.Store.BySerial("T-13").Polls == 1);
            }
        }

        [Fact]
        public void J9_ConnectingAcceptsThePendingTermsAndWhenTheAkitaReportsOpensTheWifiList()
        {
            using (var app = NewAccount())
            {
                Show<ConnectingViewModel>(app);
                WaitFor(() => app.Top == "WifiMonitorView" && !AndroidHost.Activities.Any(a => a.GetType().Name == "ConnectingView"));
                Assert.Equal(new[] { 1, 2 }, app.Store.FindAccount(Email).AcceptedTerms.OrderBy(t => t));
            }
        }

        [Fact]
        public void J10_TheAkitaJoinsTheNetworkPickedFromItsListStrongestFirst()
        {
            using (var app = NewAccount(k => k.Networks.Add(new Network { Ssid = "Upstairs", Signal = -30, Bssid = "a0:00:00:00:00:03" })))
            {
                Show<ConnectingViewModel>(app);
                WaitFor(() => app.Top == "WifiMonitorView");
                Assert.Contains("[0] txtWifi TextView \"Upstairs\" | tvBSSID TextView \"BSSID (a0:00:00:00:00:03)\"", app.Screen);
                Assert.Contains("[1] txtWifi TextView \"AnnNet\"", app.Screen);
                app.Do("item MvxListView 0", "type edPassword up-pass", "dialog OK");
                Assert.Equal("DeviceConnectedView", app.Top);
                var akita = app.Store.BySerial("T-13");
                Assert.Equal(("Upstairs", "up-pass", "a0:00:00:00:00:03"), (akita.WifiName, akita.WifiPassword, akita.WiFiBssid));
            }
        }

        [Fact]
        public void J11_TheConnectedScreenShowsTheSerialNumberAndContinuesHome()
        {
            using (var app = NewAccount())
            {
                Show<DeviceConnectedViewModel>(app);
                Assert.Equal("T-13", app.Text("tvSerialNumber"));
                app.Do("tap btnContinue");
                Assert.Equal("HomeView", app.Top);
            }
        }

        [Fact]
        public void AnAlreadyConnectedAkitaSkipsTheWifiListAndIsShownConnected()
        {
            using (var app = NewAccount(k => k.ActivatedAt = DateTime.UtcNow))
            {
                Show<ConnectingViewModel>(app);
                WaitFor(() => app.Top == "DeviceConnectedView");
                Assert.DoesNotContain(AndroidHost.Activities, a => a.GetType().Name == "WifiMonitorView");
            }
        }

        [Fact]
        public async Task TheStateSaysActivationTakesItsTimeUntilTheAkitaHasReported()
        {
            using (var app = NewAccount(k => { k.Owner = Email; k.ReportsAfterPolls = 1; }))
            {
                var connect = AndroidHost.Run(() => Mvx.Resolve<IConnectData>());
                connect.AlreRiaDeviceId = 13;
                var api = AndroidHost.Run(() => Mvx.Resolve<IApiManager>());
                var first = await api.GetDeviceState(connect);
                Assert.False(first.IsSuccessful);
                Assert.Equal("Activation taking it's time. Please stand by", first.Message);
                var second = await api.GetDeviceState(connect);
                Assert.True(second.IsSuccessful);
                Assert.Equal("AnnNet", second.Data.Single().Ssid);
            }
        }

        [Fact]
        public void ASerialNumberNeedsTextTheTermsAndAnAkitaTheBackendKnows()
        {
            using (var app = NewAccount())
            {
                app.Do("tap nextButton");
                Assert.Equal("Serial number can not be empty", app.Text("alertMessageTextView"));
                app.Do("dialog OK", "type etAkitaNumber T-99", "tap nextButton");
                Assert.Equal("You should give agreement to the EULA", app.Text("alertMessageTextView"));
                app.Do("dialog OK", "tap eulAgreeswitch", "tap nextButton");
                Assert.Equal("Check the device's serial number and try again", app.Text("alertTitle"));
                Assert.Equal("Unknown serial number.", app.Text("alertMessageTextView"));
                Assert.Equal("DeviceSerialNumberView", app.Top);
                Assert.Null(app.Store.BySerial("T-13").Owner);
            }
        }
    }
}
