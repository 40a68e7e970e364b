/*
 * End-to-end tests of push handling. Each test opens an AppSession, signs in and drives it with
 * text commands such as push, tap and back. It then checks the activity stack, the posted
 * notifications, the notification hub registration or the network monitor. The Open helper finds a
 * notification by its text and taps it by its current position in the list, so a test that posts
 * several pushes still reaches the one it wants. Each session is disposed by its using block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using AlreRia.Core.Network;
using AlreRia.Droid.Views;
using MvvmCross.Platform;
using WindowsAzure.Messaging;
using Xunit;

namespace AlreRia.Tests
{
    public class PushTests
    {
        /// <summary>Taps the posted notification with this text, by the number the phone lists it under.</summary>
        private static void Open(AppSession app, string text)
        {
            // Matching on both the Akita title and the text skips notifications from other sources
            // that carry the same text. FindIndex returns -1 when nothing matches, and the next
            // assert fails before a bad index is sent.
            var index = AndroidHost.Notifications.ToList().FindIndex(n => n.Title == "Akita" && n.Text == text);
            Assert.True(index >= 0);
            // The index is the notification's position in AndroidHost.Notifications right now. For
            // example, with two posted and the match second, the command is "notification 1".
            app.Do("notification " + index);
        }

        [Fact]
        public void TappingARiskPushOpensRisksWithThatAlertFirst()
        {
            using (var app = new AppSession())
            {
                // Risk 32 is the older of Ann's open alerts, so seeing it first on the risks
                // screen shows the push put it there, not the usual newest-first order.
                app.SignIn().Do("push message=Password risk=32");
                // Posting the push alone does not navigate: the app stays on home until the
                // notification is tapped.
                Assert.Equal("HomeView", app.Top);
                Open(app, "Password");
                // HomeView stays under RisksView on the stack, and tapping also removes the
                // notification.
                Assert.Equal(new[] { "HomeView", "RisksView" }, AndroidHost.Activities.Select(a => a.GetType().Name));
                Assert.Equal(32, ((RisksView)AndroidHost.TopActivity).ViewModel.AlertsCollectionActive[0].Dto.AlertId);
                Assert.DoesNotContain(AndroidHost.Notifications, n => n.Text == "Password");
            }
        }

        [Fact]
        public void AWifiPagePushOpensChangeWifiForThatAkita()
        {
            using (var app = new AppSession())
            {
                app.SignIn().Do("push message=Reconnect page=wifi id=12");
                Open(app, "Reconnect");
                Assert.Equal("ChangeWifiView", app.Top);
                // The old Wi-Fi name arrives after the screen opens, so the test polls until the
                // view model for Akita 12 reports OfficeNet.
                AppSession.Until(() => ((ChangeWifiView)AndroidHost.TopActivity).ViewModel.WifiNameOld == "OfficeNet");
            }
        }

        [Fact]
        public void ASecondPushBeforeTheFirstIsOpenedOpensItsOwnPage()
        {
            using (var app = new AppSession())
            {
                // Both pushes are posted before either is tapped. Opening the second still leads
                // to risks, so each notification keeps its own target rather than the last push's.
                app.SignIn().Do("push message=Reconnect page=wifi id=12", "push message=Password risk=32");
                Open(app, "Password");
                Assert.Equal("RisksView", app.Top);
            }
        }

        [Fact]
        public void APushWithoutANumericRiskOrTheWifiPageOpensJustHome()
        {
            using (var app = new AppSession())
            {
                // risk=high is not a number and page=news is not wifi, so neither route applies
                // and only HomeView remains.
                app.SignIn().Do("push message=News risk=high page=news id=12");
                Open(app, "News");
                Assert.Equal(new[] { "HomeView" }, AndroidHost.Activities.Select(a => a.GetType().Name));
            }
        }

        [Fact]
        public void ATimerMessagePostsNoNotification()
        {
            using (var app = new AppSession())
            {
                app.SignIn();
                var before = AndroidHost.Notifications.Count;
                // The timer message is tried both through the command path with a risk and as a
                // direct SDK delivery with no data, and neither posts anything.
                app.Do("push message=timer risk=31");
                SdkHost.DeliverPush(new Dictionary<string, string>(), "Akita", "timer");
                // Waiting for idle before counting keeps a late notification from slipping in
                // after the check.
                AndroidHost.WaitIdle();
                Assert.Equal(before, AndroidHost.Notifications.Count);
                Assert.DoesNotContain(AndroidHost.Notifications, n => n.Text == "timer");
            }
        }

        [Fact]
        public void ANewTokenIsRegisteredUnderTheAccountsTagWithTheTemplate()
        {
            using (var app = new AppSession())
            {
                app.SignIn();
                // Registration completes some time after sign-in, so the test waits for the u-ann
                // tag before reading the old handle.
                AppSession.Until(() => SdkHost.HubRegistration?.Tags.Contains("u-ann") == true);
                var old = SdkHost.HubRegistration.PNSHandle;
                SdkHost.RefreshToken();
                // A refreshed token must produce a new registration whose tags are exactly u-ann,
                // with no duplicate or extra tag, using the template named defaultTemplate.
                AppSession.Until(() => SdkHost.HubRegistration.PNSHandle != old);
                Assert.Equal(new[] { "u-ann" }, SdkHost.HubRegistration.Tags);
                Assert.Equal("defaultTemplate", ((TemplateRegistration)SdkHost.HubRegistration).TemplateName);
            }
        }

        [Fact]
        public void ComingBackToTheAppChecksTheNetworkButMovingBetweenScreensDoesNot()
        {
            using (var app = new AppSession())
            {
                app.SignIn();
                NetworkStatus now = null;
                Mvx.Resolve<INetworkMonitorService>().Changed += (was, status) => now = status;
                // Changing Wi-Fi, opening the profile and going back only moves between screens
                // inside the app, so Changed must not fire.
                app.Do("wifi AnnNet", "tap btnProfile", "back");
                Assert.Null(now);
                // The second back leaves the app with no activity on top, and tapping the push
                // brings it back.
                app.Do("back", "push message=Back");
                Assert.Null(app.Top);
                Open(app, "Back");
                // Returning from outside the app checks the network, raising Changed with the
                // Wi-Fi status set earlier.
                Assert.Equal(NetworkConnectionType.Wifi, now?.ConnectionType);
                Assert.Equal(NetworkConnectionType.Wifi, Mvx.Resolve<INetworkMonitorService>().Status.ConnectionType);
            }
        }
    }
}
