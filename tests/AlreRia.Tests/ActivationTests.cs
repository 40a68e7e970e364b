/*
 * Drives the booted app through phone commands to cover onboarding and activation of the T-13
 * Akita, then checks both the screens and the backend Store they changed. NewAkita adjusts T-13 in
 * the seed and puts the phone on Wi-Fi. NewAccount and SignedUp build on it through the two
 * sign-in paths, each waiting until the Wi-Fi label names the network before typing. Slides then
 * pages from the video to Connecting. Tests chain these helpers in order and wait with
 * AppSession.Until wherever a screen arrives asynchronously, before asserting.
 */
using System;
using System.Linq;
using Android.App;
using AlreRia.Backend;
using Xunit;

namespace AlreRia.Tests
{
    /// <summary>
    /// Onboarding and activation (J8-J12) the way a new account goes through them with the seed's
    /// free Akita T-13. A sign-up gives the Akita the phone's Wi-Fi without it joining, so after the
    /// video and the slides Connecting opens the Wi-Fi list; the serial-number screen of a new
    /// Facebook account sets the Akita's Wi-Fi, so Connecting finds it connected.
    /// </summary>
    public class ActivationTests
    {
        /// <summary>
        /// The one account address is used for sign-up, sign-in and every owner check made against
        /// the Store.
        /// </summary>
        private const string Email = "new@test.com";

        /// <summary>
        /// The callback runs inside the seed step, which AppSession invokes before booting the app,
        /// so its changes are in the Store when the first screen opens; the wifi command runs on
        /// the booted app afterwards.
        /// </summary>
        private static AppSession NewAkita(Action<Akita> akita)
        {
            return new AppSession(s =>
            {
                var k = s.BySerial("T-13");
                // This is set before the test's own callback runs, so a callback can still
                // override it.
                k.ReportsAfterPolls = 0;
                // The null-conditional call lets callers pass null, as the no-Wi-Fi test does.
                akita?.Invoke(k);
            }).Do("wifi AnnNet");
        }

        private static AppSession NewAccount(Action<Akita> akita = null)
        {
            var app = NewAkita(akita).Do("tap buttonFacebookLogin", "facebook " + Email);
            // The Wi-Fi label on the serial-number screen fills in asynchronously; waiting for it
            // to name the network keeps the test's typing from racing the screen's load.
            AppSession.Until(() => app.Text("tvWifi").EndsWith("(AnnNet)"));
            return app;
        }

        /// <summary>J6: the sign-up of T-13 on the phone's Wi-Fi opens the video.</summary>
        private static AppSession SignedUp(Action<Akita> akita = null)
        {
            var app = NewAkita(akita).Do("tap SignUpButton");
            AppSession.Until(() => app.Text("tvWifi").EndsWith("(AnnNet)"));
            // Fills the form with matching passwords and accepts the terms. It then answers the
            // Wi-Fi password prompt that nextButton opens, so T-13 is given the phone's network
            // and that password.
            app.Do("type etAkitaNumber T-13", "type etEmail " + Email, "type txtName New", "type etAkitaPassword new123", "type etAkitaPassword2 new123",
                "tap eulAgreeswitch", "tap nextButton", "type edPassword wifi-pass", "dialog OK");
            AppSession.Until(() => app.Top == "LearnVideoView");
            return app;
        }

        /// <summary>J8: past the video and the two slides to Connecting.</summary>
        private static AppSession Slides(AppSession app)
        {
            // skipStepButton leaves the video and each btnNext moves one slide, so two are needed
            // to reach Connecting; callers wait for Connecting's outcome themselves.
            return app.Do("tap skipStepButton", "tap btnNext", "tap btnNext");
        }

        [Fact]
        public void J12_ANewAccountAddsItsAkitaBySerialNumberAndGivesItThePhonesWifi()
        {
            using (var app = NewAccount())
            {
                // The sign-in of a new account lands on the serial-number screen rather than on
                // the video.
                Assert.Equal("DeviceSerialNumberView", app.Top);
                app.Do("type etAkitaNumber T-13", "tap eulAgreeswitch", "tap nextButton");
                // Because the phone is on a network, the serial step asks for that network's
                // password before going on.
                Assert.Equal("Enter password for AnnNet", app.Text("alertMessageTextView"));
                app.Do("type edPassword wifi-pass", "dialog OK");
                Assert.Equal("LearnVideoView", app.Top);
                var akita = app.Store.BySerial("T-13");
                // The Akita now belongs to the new account and holds the phone's network and the
                // typed password.
                Assert.Equal((Email, "AnnNet", "wifi-pass"), (akita.Owner, akita.WifiName, akita.WifiPassword));
            }
        }

        [Fact]
        public void J8_TheVideoAndTheSlidesPageForwardAndBackAndEndOnConnecting()
        {
            using (var app = SignedUp())
            {
                // The web view's Url is read through AndroidHost.Run, on the UI thread, like every
                // view read in these tests.
                Assert.Equal("http://youtube.com/embed/Gl2sy4QXa-M", AndroidHost.Run(() => ((Android.Webkit.WebView)app.Find("webView1")).Url));
                app.Do("tap skipStepButton", "tap btnNext");
                Assert.Equal("Wait until the Akita joins your network.", app.Text("txtWizardText"));
                // From the second slide, two btnSkip taps page back past the first slide to the
                // video.
                app.Do("tap btnSkip", "tap btnSkip");
                Assert.Equal("LearnVideoView", app.Top);
                app.Do("tap skipStepButton");
                Assert.Equal("Plug the Akita into your router and power it on.", app.Text("txtWizardText"));
                app.Do("tap btnNext", "tap btnNext");
                // Reaching Connecting starts polling the Akita; waiting for exactly one poll shows
                // that the last btnNext opened it.
                AppSession.Until(() => app.Store.BySerial("T-13").Polls == 1);
            }
        }

        [Fact]
        public void J9_ConnectingAcceptsThePendingTermsAndWhenTheAkitaReportsOpensTheWifiList()
        {
            using (var app = Slides(SignedUp()))
            {
                // Waits both for the Wi-Fi list to be on top and for Connecting to leave the
                // activity stack, so the accepted terms below are read only after Connecting has
                // finished.
                AppSession.Until(() => app.Top == "WifiMonitorView" && !AndroidHost.Activities.Any(a => a.GetType().Name == "ConnectingView"));
                // Connecting accepted both pending terms, 1 and 2; sorting makes the check
                // independent of the order in which they were stored.
                Assert.Equal(new[] { 1, 2 }, app.Store.FindAccount(Email).AcceptedTerms.OrderBy(t => t));
            }
        }

        [Fact]
        public void J10_TheAkitaJoinsTheNetworkPickedFromItsListStrongestFirst()
        {
            // The added network has signal -30. Strongest-first ordering puts it at row 0, ahead
            // of the phone's network at row 1.
            using (var app = Slides(SignedUp(k => k.Networks.Add(new Network { Ssid = "Upstairs", Signal = -30, Bssid = "a0:00:00:00:00:03" }))))
            {
                AppSession.Until(() => app.Top == "WifiMonitorView");
                Assert.Contains("[0] txtWifi TextView \"Upstairs\" | tvBSSID TextView \"BSSID (a0:00:00:00:00:03)\"", app.Screen);
                Assert.Contains("[1] txtWifi TextView \"AnnNet\"", app.Screen);
                // Picking row 0 and typing its password sends that row's BSSID along with the name
                // and password, as the Store check below shows.
                app.Do("item MvxListView 0", "type edPassword up-pass", "dialog OK");
                Assert.Equal("DeviceConnectedView", app.Top);
                var akita = app.Store.BySerial("T-13");
                Assert.Equal(("Upstairs", "up-pass", "a0:00:00:00:00:03"), (akita.WifiName, akita.WifiPassword, akita.WiFiBssid));
            }
        }

        [Fact]
        public void ANetworkTypedInAfterARefusedListPickIsSentWithoutThatRowsBssid()
        {
            using (var app = Slides(SignedUp()))
            {
                AppSession.Until(() => app.Top == "WifiMonitorView");
                var akita = app.Store.BySerial("T-13");
                // With no owner, the backend refuses the list pick with No such Akita.; the owner
                // is restored before the manual entry so that one is accepted.
                akita.Owner = null;
                app.Do("item MvxListView 0", "type edPassword ann-pass", "dialog OK");
                Assert.Equal("No such Akita.", app.Text("alertMessageTextView"));
                akita.Owner = Email;
                // The manual network takes a name, then Next, then a password. Because it was
                // typed in, the refused row's BSSID does not go with it, so WiFiBssid stays null.
                app.Do("dialog OK", "tap btnManual", "type edName Attic", "dialog Next", "type edPassword attic-pass", "dialog OK");
                Assert.Equal("DeviceConnectedView", app.Top);
                Assert.Equal(("Attic", "attic-pass", null), (akita.WifiName, akita.WifiPassword, akita.WiFiBssid));
            }
        }

        [Fact]
        public void J11_AnAkitaGivenTheWifiOnTheSerialScreenSkipsTheWifiListAndTheConnectedScreenContinuesHome()
        {
            // The serial screen already gave T-13 the phone's Wi-Fi, so after the slides
            // Connecting goes straight on to the connected screen.
            using (var app = Slides(NewAccount().Do("type etAkitaNumber T-13", "tap eulAgreeswitch", "tap nextButton", "type edPassword wifi-pass", "dialog OK")))
            {
                AppSession.Until(() => app.Top == "DeviceConnectedView");
                // The Wi-Fi list never entered the activity stack at all, rather than opening and
                // then leaving it.
                Assert.DoesNotContain(AndroidHost.Activities, a => a.GetType().Name == "WifiMonitorView");
                Assert.Equal("T-13", app.Text("tvSerialNumber"));
                app.Do("tap btnContinue");
                Assert.Equal("HomeView", app.Top);
            }
        }

        [Fact]
        public void ASerialNumberNeedsTextTheTermsAndAnAkitaTheBackendKnows()
        {
            using (var app = NewAccount())
            {
                // The checks come in order: an empty serial first, then the unchecked terms
                // switch, then the backend lookup, each shown as an alert dismissed with dialog
                // OK.
                app.Do("tap nextButton");
                Assert.Equal("Serial number can not be empty", app.Text("alertMessageTextView"));
                app.Do("dialog OK", "type etAkitaNumber T-99", "tap nextButton");
                Assert.Equal("You should give agreement to the EULA", app.Text("alertMessageTextView"));
                app.Do("dialog OK", "tap eulAgreeswitch", "tap nextButton");
                Assert.Equal("Check the device's serial number and try again", app.Text("alertTitle"));
                Assert.Equal("Unknown serial number.", app.Text("alertMessageTextView"));
                // A serial the backend does not know keeps the user on the serial screen.
                Assert.Equal("DeviceSerialNumberView", app.Top);
                // No Akita was claimed: T-13 still has no owner after the failed attempts.
                Assert.Null(app.Store.BySerial("T-13").Owner);
            }
        }

        [Fact]
        public void WithoutWifiTheSerialScreenGoesOnWithoutAPassword()
        {
            // The wifi command with no network takes the phone off the network NewAkita set, so
            // the label shows the not-connected text.
            using (var app = NewAkita(null).Do("wifi", "tap buttonFacebookLogin", "facebook " + Email))
            {
                AppSession.Until(() => app.Text("tvWifi").EndsWith("not connected to Wi-Fi)"));
                app.Do("type etAkitaNumber T-13", "tap eulAgreeswitch", "tap nextButton");
                AppSession.Until(() => app.Top == "LearnVideoView");
                // With no network to join there is no password prompt, so no dialog is open once
                // the video is on top.
                Assert.Empty(AndroidHost.Dialogs);
            }
        }
    }
}
