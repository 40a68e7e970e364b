/*
 * End-to-end tests of the home screen, run through AppSession, which seeds a backend store, boots
 * the app and signs in. AndroidHost exposes the live activities, dialogs, notifications and
 * crashes. Each test opens its own session in a using block so nothing carries over to the next
 * test, and some pass a seed lambda that changes the store first. Assertions read views by
 * resource name through app.Text and app.Find, and check the backend side through app.Store and
 * its Journal.
 */
using System;
using System.Linq;
using Android.App;
using Xunit;

namespace AlreRia.Tests
{
    public class HomeTests
    {
        [Fact]
        public void SigningInWithEmailOpensHomeAndClosesTheSignInScreens()
        {
            using (var app = new AppSession())
            {
                app.SignIn();
                // After a successful sign-in the activity stack must hold only the home screen, so
                // the sign-in screens must have been finished, not left underneath.
                Assert.Equal(new[] { "HomeView" }, AndroidHost.Activities.Select(a => a.GetType().Name));
                Assert.Equal("Ann", app.Text("textViewName"));
            }
        }

        [Fact]
        public void AFailedSignInShowsTheServersMessageAndStoresNoToken()
        {
            using (var app = new AppSession())
            {
                app.SignIn(password: "wrong");
                Assert.Equal("LoginWithEmailView", app.Top);
                Assert.Equal("The email or password is incorrect.", app.Text("alertMessageTextView"));
                // A failed sign-in must leave the backend with no token. Boot then relaunches the
                // app, which has to land on the login page rather than home.
                Assert.Empty(app.Store.Tokens);
                app.Boot();
                Assert.Equal("LoginPageView", app.Top);
            }
        }

        [Fact]
        public void ASpinnerShownTwiceIsGoneAfterHide()
        {
            using (var app = new AppSession())
            {
                app.SignIn();
                var loading = MvvmCross.Platform.Mvx.Resolve<AlreRia.Core.Services.ILoadingService>();
                loading.Show("Loading");
                // Show is called twice before a single Hide, so the test requires that one Hide
                // leaves no spinner visible at all.
                loading.Show("Loading");
                loading.Hide();
                // WaitIdle lets pending UI work finish before the view tree is walked.
                AndroidHost.WaitIdle();
                Assert.Equal(0, AndroidHost.Run(() => ShownSpinners(AndroidHost.TopActivity.Window.DecorView)));
            }
        }

        /// <summary>
        /// Counts ProgressBar views whose IsShown is true, meaning they and all their ancestors are
        /// visible. Each ViewGroup adds its children's counts recursively, so a tree with one
        /// hidden spinner and one visible spinner gives 1.
        /// </summary>
        private static int ShownSpinners(Android.Views.View view)
        {
            var own = view is Android.Widget.ProgressBar && view.IsShown ? 1 : 0;
            return own + (view is Android.Views.ViewGroup group ? Enumerable.Range(0, group.ChildCount).Sum(i => ShownSpinners(group.GetChildAt(i))) : 0);
        }

        [Fact]
        public void ReopeningWithTheSavedTokenGoesStraightHome()
        {
            using (var app = new AppSession())
            {
                app.SignIn();
                // Booting again after a successful sign-in reuses the saved token, so the stack
                // must hold only the home screen and show the account name.
                app.Boot();
                Assert.Equal(new[] { "HomeView" }, AndroidHost.Activities.Select(a => a.GetType().Name));
                Assert.Equal("Ann", app.Text("textViewName"));
            }
        }

        [Fact]
        public void HomeShowsTheCountsHealthAndAlertsAndReportsTheAppVersion()
        {
            using (var app = new AppSession())
            {
                app.SignIn();
                // The alerts text is a total followed by a bracketed figure, here 2 and 2 with the
                // default seed. Compare the statistics test below, where one pre-shown alert makes
                // it "2 (1)".
                Assert.Equal("2 (2)", app.Text("txtAlerts"));
                Assert.Equal("2(2)", app.Text("textViewDeviceNumber"));
                Assert.Equal("2", app.Text("textViewIotDevicesCount"));
                Assert.Equal("1", app.Text("currentPointText"));
                // The backend account records the mobile app version the client reported, and that
                // value must start with "API ".
                Assert.StartsWith("API ", app.Store.FindAccount("ann@test.example").MobileAppVersion);
                var titles = AndroidHost.Notifications.Select(n => n.Title).ToList();
                Assert.Contains("Akita alerts", titles);
                Assert.Contains("Akita", titles);
                // Until keeps polling until the hexagon's five sector drawables read, in order,
                // one bad sector among four OK ones, and the test then asserts that nothing
                // crashed.
                AppSession.Until(() => Hexagon(app) == "sector_ok sector_bad sector_ok sector_ok sector_ok");
                Assert.Empty(AndroidHost.Crashes);
            }
        }

        /// <summary>
        /// Joins the names of the drawables painted in gexaView with spaces, inside
        /// AndroidHost.Run.
        /// </summary>
        private static string Hexagon(AppSession app)
        {
            return AndroidHost.Run(() => string.Join(" ", AndroidHost.Drawn(app.Find("gexaView"))));
        }

        [Fact]
        public void AnAkitaWhoseWifiFailedFailsEverySectorOfTheHexagon()
        {
            // The seed marks the device with serial T-11 as having failed WiFi, after which all
            // five sectors must read as bad.
            using (var app = new AppSession(s => s.BySerial("T-11").IsWiFiFailed = true))
            {
                app.SignIn();
                AppSession.Until(() => Hexagon(app) == "sector_bad sector_bad sector_bad sector_bad sector_bad");
            }
        }

        [Theory]
        [InlineData("9.9", true)]
        [InlineData("0.1", false)]
        public void OnlyAHigherStoreVersionThanTheInstalledOnePromptsAnUpdate(string store, bool prompt)
        {
            // The store version is passed through an environment variable, and the finally block
            // clears it so later tests in the process see no value.
            Environment.SetEnvironmentVariable("ALRERIA_STORE_VERSION", store);
            try
            {
                using (var app = new AppSession())
                {
                    app.SignIn();
                    // "9.9" must bring up the update prompt and "0.1" must not, so a lower store
                    // version never prompts.
                    Assert.Equal(prompt, app.Screen.Contains("New version is available in store"));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("ALRERIA_STORE_VERSION", null);
            }
        }

        [Fact]
        public void TheStatisticsFollowTheBackendsCountsOnReturningHome()
        {
            // One alert is pre-marked as shown, so the bracketed alert figure starts at 1 instead
            // of 2.
            using (var app = new AppSession(s => s.Alerts.First().Shown = true))
            {
                app.SignIn();
                Assert.Equal("2 (1)", app.Text("txtAlerts"));
                app.Store.Devices.First(d => !d.IsArchived).IsArchived = true;
                app.Store.Alerts.First().Status = 3;
                // The store changes take effect only after opening the profile and coming back.
                // One active device is archived and the first alert's Status becomes 3, so alerts
                // go from 2 (1) to 1 (1), devices from 2(2) to 2(1), and the IoT count from 2 to
                // 1.
                app.Do("tap btnProfile", "back");
                Assert.Equal("1 (1)", app.Text("txtAlerts"));
                Assert.Equal("2(1)", app.Text("textViewDeviceNumber"));
                Assert.Equal("1", app.Text("textViewIotDevicesCount"));
            }
        }

        [Fact]
        public void CallingTheServiceProviderOnAProtectedAccountSendsTheRequest()
        {
            using (var app = new AppSession())
            {
                // With the default seed, the call button first asks for confirmation. Answering
                // Yes confirms the request and adds a call line for the account to the backend
                // journal.
                app.SignIn().Do("tap btnCallProvider");
                Assert.Equal("We'd be glad to help", app.Text("alertTitle"));
                app.Do("dialog Yes");
                Assert.Equal("Request sent", app.Text("alertTitle"));
                Assert.Contains("service provider call asked by ann@test.example", app.Store.Journal);
            }
        }

        [Fact]
        public void ASubscriptionThatEndedOffersToBuyOneAndSendsNothing()
        {
            // With the only subscription ended a day ago, the call button offers a purchase
            // instead, and declining must leave no call line in the journal.
            using (var app = new AppSession(s => s.Subscriptions.Single().EndDate = DateTime.Now.AddDays(-1)))
            {
                app.SignIn().Do("tap btnCallProvider");
                Assert.Equal("Are you sure?", app.Text("alertTitle"));
                Assert.Equal("Do you want to buy a subscription?", app.Text("alertMessageTextView"));
                app.Do("dialog No");
                Assert.DoesNotContain(app.Store.Journal, l => l.StartsWith("service provider call"));
            }
        }

        [Fact]
        public void TheSubscriptionStatusDialogLeadsToTheProfile()
        {
            using (var app = new AppSession())
            {
                app.SignIn().Do("tap btnSubscription");
                Assert.Equal("Subscription status: Valid", app.Text("alertTitle"));
                // The status dialog's My profile button must open the profile screen.
                app.Do("dialog My profile");
                Assert.Equal("UserProfileView", app.Top);
            }
        }

        [Fact]
        public void WithoutASubscriptionTheStatusIsNotValid()
        {
            using (var app = new AppSession(s => s.Subscriptions.Clear()))
            {
                app.SignIn().Do("tap btnSubscription");
                Assert.Equal("Subscription status: Not valid", app.Text("alertTitle"));
                app.Do("dialog Cancel");
                // With no subscription the status reads Not valid, and Cancel must close the
                // dialog without opening another.
                Assert.Empty(AndroidHost.Dialogs);
            }
        }
    }
}
