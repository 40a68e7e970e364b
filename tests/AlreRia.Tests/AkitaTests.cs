/*
 * Covers the signed-in account's Akita list, its last-report screen, the home status picker and
 * the Wi-Fi change screens, reading the Store to confirm that each change reached the backend.
 * Each test starts a fresh AppSession, optionally adjusting the Hall (11) or Office (12) record in
 * the seed callback before boot, signs in and walks the screens with phone commands. Row checks
 * match lines of app.Screen, whose rows are numbered from 0 in list order; field checks read views
 * on the top screen with Text.
 */
using System;
using System.Linq;
using Android.App;
using Android.Views;
using Xunit;

namespace AlreRia.Tests
{
    /// <summary>
    /// The Akita list, its health report, home status by MAC and the Akita's Wi-Fi (J29-J32), on
    /// the seed's Hall (11, with a report) and Office (12, its Wi-Fi failed, no report).
    /// </summary>
    public class AkitaTests
    {
        [Fact]
        public void J29_TheListShowsEachAkitasStateAndWhetherItIsActivated()
        {
            // Clearing Office's activation date before boot is what makes its row show
            // NotActivated.
            using (var app = new AppSession(s => s.Akitas.Single(k => k.AlreRiaDeviceId == 12).ActivatedAt = null))
            {
                app.SignIn().Do("tap btnMyDevices");
                Assert.Contains("[0] textViewName TextView \"Hall\" | textViewMacAdress TextView \"b8:27:eb:00:00:11\" | textViewAlreRiaDeviceState TextView \"NO_SHOW\"", app.Screen);
                Assert.Contains("[1] textViewName TextView \"Office\" | textViewMacAdress TextView \"b8:27:eb:00:00:12\" | textViewAlreRiaDeviceState TextView \"ON_NO_WIFI\" | txtWifi TextView \"OfficeNet\" | textViewAlreRiaDeviceConnecting TextView \"NotActivated\"", app.Screen);
                // Tapping the connecting label of the activated Hall gives an info alert, while
                // the same tap on the not-activated Office ends in the generic error alert.
                app.Do("tapin MvxListView 0 textViewAlreRiaDeviceConnecting");
                Assert.Equal("Akita is activated", app.Text("alertMessageTextView"));
                app.Do("dialog OK", "tapin MvxListView 1 textViewAlreRiaDeviceConnecting");
                Assert.Equal(("Alert", "Something went wrong"), (app.Text("alertTitle"), app.Text("alertMessageTextView")));
            }
        }

        [Fact]
        public void AFurtherAkitaAddedFromTheListIsConnectedAndHomeCountsIt()
        {
            using (var app = new AppSession())
            {
                // First gives Hall the list's second network, then returns to the list and starts
                // activating a further Akita with the phone on the phone's network.
                app.SignIn().Do("wifi AnnNet", "tap btnMyDevices", "tapin MvxListView 0 imageViewChangeWifiParameters", "item MvxListView 1",
                    "type edPassword other-pass", "dialog OK", "back", "tap btnActivateDevice");
                AppSession.Until(() => app.Text("tvWifi").EndsWith("(AnnNet)"));
                app.Do("type etAkitaNumber T-13", "tap eulAgreeswitch", "tap nextButton", "type edPassword wifi-pass", "dialog OK");
                AppSession.Until(() => app.Top == "DeviceConnectedView");
                app.Do("tap btnContinue");
                // Continuing from the connected screen opens a second HomeView above the first
                // instead of returning to it, so the stack holds two.
                Assert.Equal(new[] { "HomeView", "HomeView" }, AndroidHost.Activities.Select(a => a.GetType().Name));
                // Home now counts three Akitas, the seed's two plus T-13; only the leading count
                // is checked.
                Assert.StartsWith("3(", app.Text("textViewDeviceNumber"));
                var akita = app.Store.BySerial("T-13");
                // An activation started from the list leaves WiFiBssid null, because the network
                // came from the phone and not from a list row.
                Assert.Equal(("ann@test.example", "AnnNet", "wifi-pass", null), (akita.Owner, akita.WifiName, akita.WifiPassword, akita.WiFiBssid));
            }
        }

        [Fact]
        public void J30_TheHealthReportShowsTheLastLogsFields()
        {
            using (var app = new AppSession())
            {
                // Row 0 is Hall, which has a report; its textViewLogs opens that report.
                app.SignIn().Do("tap btnMyDevices", "tapin MvxListView 0 textViewLogs");
                Assert.Equal("AkitaDeviceLogView", app.Top);
                // Sizes arrive already formatted with units, so these strings depend on both the
                // seed values and the app's formatting.
                Assert.Equal(("1", "12 %", "1.4 GB", "190.73 MB", "286.1 MB"),
                    (app.Text("textViewLogId"), app.Text("textViewLogCpuUsage"), app.Text("textViewLogFreeDisk"), app.Text("textViewLogFreeFlash"), app.Text("textViewLogFreeMemory")));
                Assert.Equal(("192.168.1.2", "2.4.1", "-40"), (app.Text("textViewLogIpAddress"), app.Text("textViewLogVersion"), app.Text("textViewLogWifi")));
            }
        }

        [Fact]
        public void AnAkitaWithoutAReportSaysSoAndTheReportCloses()
        {
            using (var app = new AppSession())
            {
                // Office has no report, so an alert shows instead, and dismissing it leaves the
                // list screen on top.
                app.SignIn().Do("tap btnMyDevices", "tapin MvxListView 1 textViewLogs");
                Assert.Equal(("Last report", "Report data is empty"), (app.Text("alertTitle"), app.Text("alertMessageTextView")));
                app.Do("dialog OK");
                Assert.Equal("AkitaDevicesView", app.Top);
            }
        }

        [Fact]
        public void J31_HomeStatusShowsTheChosenMacsStateRisksAndQualitiesAndOffersWifiSetup()
        {
            // Setting Office's state to 0 before boot makes it show as OFF.
            using (var app = new AppSession(s => s.Akitas.Single(k => k.AlreRiaDeviceId == 12).State = 0))
            {
                app.SignIn().Do("tap btnAkitaStatus");
                // Home status lists the Akitas by MAC, Hall at row 0 and Office at row 1.
                Assert.Contains("[0] tvName TextView \"b8:27:eb:00:00:11\"", app.Screen);
                Assert.Contains("[1] tvName TextView \"b8:27:eb:00:00:12\"", app.Screen);
                app.Do("item MvxListView 1");
                // Office has no data here, shown as -1 for each risk count and as -- for both
                // qualities.
                Assert.Equal(("OFF", "-1", "-1", "-1", "--", "--"),
                    (app.Text("tvState"), app.Text("txtCritical"), app.Text("txtHigh"), app.Text("txtMedium"), app.Text("txtLanSignal"), app.Text("txtWifi")));
                // The Wi-Fi setup button is visible while Office is chosen.
                Assert.Equal(ViewStates.Visible, app.Find("WifiSetup").Visibility);
                // Choosing row 0 switches every field over to Hall's values.
                app.Do("item MvxListView 0");
                Assert.Equal(("b8:27:eb:00:00:11", "ON", "1", "1", "0", "good", "good"),
                    (app.Text("textViewMacAdress"), app.Text("tvState"), app.Text("txtCritical"), app.Text("txtHigh"), app.Text("txtMedium"), app.Text("txtLanSignal"), app.Text("txtWifi")));
            }
        }

        [Fact]
        public void J32_AnAkitaFromTheListIsGivenATypedNetwork()
        {
            using (var app = new AppSession())
            {
                app.SignIn().Do("tap btnMyDevices", "tapin MvxListView 0 imageViewChangeWifiParameters");
                // The screen opens on Hall's current network and its Connected state, and the list
                // rows carry their BSSIDs.
                Assert.Equal(("AnnNet", "Connected"), (app.Text("OldWifiValue"), app.Text("tvState")));
                Assert.Contains("[1] txtWifi TextView \"Other\" | tvBSSID TextView \"BSSID (a0:00:00:00:00:02)\"", app.Screen);
                // Cancel drops the first manual entry; the second is confirmed with no password
                // typed, which ends in the empty-password alert.
                app.Do("tap btnManual", "type edName Attic", "dialog Next", "dialog Cancel", "tap btnManual", "type edName Attic", "dialog Next", "dialog OK");
                Assert.Equal("Wi-Fi password is empty", app.Text("alertMessageTextView"));
                app.Do("dialog OK", "tap btnManual", "type edName Attic", "dialog Next", "type edPassword attic-pass", "dialog OK");
                // After a password is given, the state turns to Verifying and the current-network
                // label already shows the typed name, while the Store holds both name and
                // password.
                Assert.Equal(("Verifying", "Attic"), (app.Text("tvState"), app.Text("OldWifiValue")));
                var hall = app.Store.Akitas.Single(k => k.AlreRiaDeviceId == 11);
                Assert.Equal(("Attic", "attic-pass"), (hall.WifiName, hall.WifiPassword));
            }
        }

        [Fact]
        public void AReconnectOrATypedNetworkAfterAListPickLeavesThatRowAndSendsNotItsBssid()
        {
            using (var app = new AppSession())
            {
                // Picks row 1, backs out of its password prompt, then reconnects to the current
                // network with btnContinue; the abandoned row's BSSID must not ride along.
                app.SignIn().Do("tap btnMyDevices", "tapin MvxListView 0 imageViewChangeWifiParameters", "item MvxListView 1", "back",
                    "tap btnContinue", "type edPassword ann-pass", "dialog OK");
                var hall = app.Store.Akitas.Single(k => k.AlreRiaDeviceId == 11);
                // The abandoned row is still listed.
                Assert.Contains("[1] txtWifi TextView \"Other\"", app.Screen);
                Assert.Equal(("AnnNet", null), (hall.WifiName, hall.WiFiBssid));
                // A second pick followed by a typed network sends the typed one without a BSSID,
                // and the new-network label shows an empty BSSID.
                app.Do("item MvxListView 1", "type edPassword other-pass", "dialog OK",
                    "tap btnManual", "type edName Attic", "dialog Next", "type edPassword attic-pass", "dialog OK");
                Assert.Equal(("Attic", null, "BSSID ()"), (hall.WifiName, hall.WiFiBssid, app.Text("NewWifiValue")));
            }
        }

        [Fact]
        public void WifiSetupFromHomeStatusRefusesAnEmptyPasswordThenChangesThatAkita()
        {
            using (var app = new AppSession())
            {
                // From home status, Office is chosen and WifiSetup opens its Wi-Fi screen, which
                // shows Office's failed Wi-Fi.
                app.SignIn().Do("tap btnAkitaStatus", "item MvxListView 1", "tap WifiSetup");
                Assert.Equal(("OfficeNet", "Setting the Wi-Fi failed"), (app.Text("OldWifiValue"), app.Text("Status")));
                // Confirming a list pick without a password raises the error alert instead of
                // sending anything to the Store.
                app.Do("item MvxListView 0", "dialog OK");
                Assert.Equal(("Error", "Wi-Fi password is empty"), (app.Text("alertTitle"), app.Text("alertMessageTextView")));
                app.Do("dialog OK", "item MvxListView 0", "type edPassword office-pass", "dialog OK");
                Assert.Equal("Verifying", app.Text("tvState"));
                var office = app.Store.Akitas.Single(k => k.AlreRiaDeviceId == 12);
                // The list pick carries its row's BSSID, and the accepted change clears the failed
                // flag.
                Assert.Equal(("office-pass", "a0:00:00:00:00:09", false), (office.WifiPassword, office.WiFiBssid, office.IsWiFiFailed));
            }
        }
    }
}
