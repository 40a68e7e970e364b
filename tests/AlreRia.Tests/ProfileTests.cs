/*
 * Tests the profile, password, plans, legal pages and loyalty screens against the seeded backend.
 * Each test signs in through AppSession and moves through the app with app.Do taps and typed text.
 * It then checks the views and the backend account found in app.Store. Stored reads values
 * directly from the app's key-value storage service, resolved from the MvvmCross container, so the
 * sign-out test can inspect what was kept locally.
 */
using System.Linq;
using Android.App;
using Android.Webkit;
using Android.Widget;
using AlreRia.Core.Services;
using MvvmCross.Platform;
using Xunit;

namespace AlreRia.Tests
{
    public class ProfileTests
    {
        /// <summary>
        /// Returns the stored value for a key. Callers check it with string.IsNullOrEmpty, so null
        /// and empty are treated alike.
        /// </summary>
        private static string Stored(string key) => Mvx.Resolve<IKeyValueStorageService>().GetValue(key).Value;

        [Fact]
        public void TheProfileShowsTheAccountAndTheAppVersion()
        {
            // The seed gives the account an image URL, which the profile photo view must expose as
            // its content description.
            using (var app = new AppSession(s => s.FindAccount("ann@test.example").Image = "https://img.example/ann.png"))
            {
                app.SignIn().Do("tap btnProfile");
                Assert.Equal("Ann (ann@test.example)", app.Text("textViewTextUserName"));
                Assert.Equal("https://img.example/ann.png", app.Find("imageViewProfilePhoto").ContentDescription);
                Assert.Equal("App version: 1.0", app.Text("textViewAppVersion"));
                // The push switch must start checked, matching the seeded account's push setting.
                Assert.True(((Switch)app.Find("pushNotifSwitch")).Checked);
            }
        }

        [Fact]
        public void LeavingTheProfileSavesThePushSettingAtTheBackend()
        {
            using (var app = new AppSession())
            {
                // The switch change is expected at the backend once the profile is left with back.
                // Booting again and reopening the profile shows the saved value is read back.
                app.SignIn().Do("tap btnProfile", "tap pushNotifSwitch", "back");
                Assert.False(app.Store.FindAccount("ann@test.example").AllowPushNotifications);
                app.Boot();
                app.Do("tap btnProfile");
                Assert.False(((Switch)app.Find("pushNotifSwitch")).Checked);
            }
        }

        [Fact]
        public void ANewNameReachesTheBackendTheProfileAndHome()
        {
            using (var app = new AppSession())
            {
                // Saving must update the backend name first. After each back, the profile header
                // and then the home title must show the new name.
                app.SignIn().Do("tap btnProfile", "tap linearLayoutChangeUsername", "type editTextUsername \"Ann Lee\"", "tap btnSave");
                Assert.Equal("Your username was successfully changed", app.Text("alertMessageTextView"));
                Assert.Equal("Ann Lee", app.Store.FindAccount("ann@test.example").Name);
                app.Do("dialog OK", "back");
                Assert.Equal("Ann Lee (ann@test.example)", app.Text("textViewTextUserName"));
                app.Do("back");
                Assert.Equal("Ann Lee", app.Text("textViewName"));
            }
        }

        [Fact]
        public void ANewPasswordThenSignsIn()
        {
            using (var app = new AppSession())
            {
                // After a successful change, leaving both screens, logging out and signing in with
                // the new password must reach home.
                app.SignIn().Do("tap btnProfile", "tap linearLayoutChangeUsername", "tap btChangePassword", "type editTextOldPassword secret1",
                    "type editTextNewPassword secret9", "type editTextConfirmPassword secret9", "tap btnSave");
                Assert.Equal("Your password was successfully changed", app.Text("alertMessageTextView"));
                app.Do("dialog OK", "back", "back", "tap linearLayoutLogout").SignIn(password: "secret9");
                Assert.Equal("HomeView", app.Top);
            }
        }

        [Fact]
        public void ThePasswordChecksComeInOrderBeforeTheBackendIsAsked()
        {
            using (var app = new AppSession())
            {
                // Three bad submissions are checked in order: a mismatched confirmation, then a
                // new password equal to the old one, then a wrong old password. The backend
                // rejects the last one, and the stored password never changes.
                app.SignIn().Do("tap btnProfile", "tap linearLayoutChangeUsername", "tap btChangePassword", "type editTextOldPassword secret1",
                    "type editTextNewPassword secret1", "type editTextConfirmPassword other1", "tap btnSave");
                Assert.Equal("Confirmed password does not match", app.Text("alertMessageTextView"));
                app.Do("dialog OK", "type editTextConfirmPassword secret1", "tap btnSave");
                Assert.Equal("The new password is the same as the old one", app.Text("alertMessageTextView"));
                app.Do("dialog OK", "type editTextOldPassword wrong1", "type editTextNewPassword secret9", "type editTextConfirmPassword secret9", "tap btnSave");
                Assert.Equal("Oops", app.Text("alertTitle"));
                Assert.Equal("The old password is incorrect.", app.Text("alertMessageTextView"));
                Assert.Equal("secret1", app.Store.FindAccount("ann@test.example").Password);
            }
        }

        [Fact]
        public void SigningOutDropsTheTokenAndClearsTheStoreButKeepsRate()
        {
            using (var app = new AppSession())
            {
                app.SignIn().Do("tap btnProfile");
                // Rate is read before sign-out so it can be compared afterwards. It must survive,
                // while token and isFirstStart are cleared.
                var rate = Stored("Rate");
                Assert.False(string.IsNullOrEmpty(rate));
                // SdkHost.HubRegistration must be set while signed in and null after sign-out.
                Assert.NotNull(SdkHost.HubRegistration);
                app.Do("tap linearLayoutLogout");
                // Sign-out must leave only the login page in the stack and no token at the
                // backend, and a fresh Boot must land there too.
                Assert.Equal(new[] { "LoginPageView" }, AndroidHost.Activities.Select(a => a.GetType().Name));
                Assert.Empty(app.Store.Tokens);
                Assert.Null(SdkHost.HubRegistration);
                Assert.True(string.IsNullOrEmpty(Stored("token")));
                Assert.True(string.IsNullOrEmpty(Stored("isFirstStart")));
                Assert.Equal(rate, Stored("Rate"));
                app.Boot();
                Assert.Equal("LoginPageView", app.Top);
            }
        }

        [Fact]
        public void AboutOpensFromTheProfile()
        {
            using (var app = new AppSession())
            {
                app.SignIn().Do("tap btnProfile", "tap linearLayoutAbout");
                Assert.Equal("About Akita", app.Text("tv_title"));
            }
        }

        [Fact]
        public void ThePlansScreenShowsThePlansAndTheCurrentOneAndBuyingPaysNothing()
        {
            using (var app = new AppSession())
            {
                app.SignIn().Do("tap btnProfile", "tap linearLayoutChangeProvider");
                // Each plan button shows the name, a newline, then the monthly price.
                Assert.Equal("Standard\n $4.99/month", app.Text("btnStandard"));
                Assert.Equal("Pro\n $9.99/month", app.Text("btnPremium"));
                Assert.Equal("Free", app.Text("currentPlanText"));
                Assert.Equal("2024-03-01", app.Text("startDate"));
                Assert.Equal("2099-12-31", app.Text("endDate"));
                app.Do("tap btnStandard");
                // Tapping Standard sends a payment that is not successful, and the journal records
                // that no plan was granted, so the subscription keeps plan id 1.
                Assert.Contains("payment from ann@test.example: com.alreria.mob.standard via Google, IsSuccessful=False; not verified, no plan granted", app.Store.Journal);
                Assert.Equal(1, app.Store.Subscriptions.Single().SubscriptionPlanId);
            }
        }


        [Fact]
        public void ThePolicyAndEulaPagesKeepTheirUrls()
        {
            using (var app = new AppSession())
            {
                app.SignIn().Do("tap btnProfile", "tap linearLayoutChangeProvider", "tap txtPrivacy");
                // The privacy link opens a web view whose Url is read inside AndroidHost.Run, and
                // the terms link does the same under the EULA title.
                Assert.Equal("https://vendor.example/docs/policy.htm", AndroidHost.Run(() => ((WebView)app.Find("webView")).Url));
                app.Do("back", "tap txtTerms");
                Assert.Equal("EULA", app.Text("toolbar_title"));
                Assert.Equal("https://vendor.example/docs/terms.htm", AndroidHost.Run(() => ((WebView)app.Find("webView")).Url));
            }
        }

        [Fact]
        public void EarningAPointIsAskedOfTheBackendAndRefreshShowsIt()
        {
            using (var app = new AppSession())
            {
                app.SignIn().Do("tap btnLoyalty");
                Assert.Equal("1", app.Text("tvPoints"));
                app.Do("tap earnPointsButton");
                Assert.Equal("Request has been sent", app.Text("alertMessageTextView"));
                Assert.Equal(2, app.Store.FindAccount("ann@test.example").LoyaltyPoints);
                // After earning, the count is 2. Refreshing, redeeming one point and refreshing
                // again brings the shown count back to 1.
                app.Do("dialog OK", "tap imvRefresh", "tap redeemButton", "dialog OK", "tap imvRefresh");
                Assert.Equal("1", app.Text("tvPoints"));
            }
        }

        [Fact]
        public void RedeemIsDisabledWithNoPoints()
        {
            // With zero points seeded, the redeem button must be disabled.
            using (var app = new AppSession(s => s.FindAccount("ann@test.example").LoyaltyPoints = 0))
            {
                app.SignIn().Do("tap btnLoyalty");
                Assert.Equal("0", app.Text("tvPoints"));
                Assert.False(app.Find("redeemButton").Enabled);
            }
        }
    }
}
