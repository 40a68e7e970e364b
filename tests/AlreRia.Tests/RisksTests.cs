/*
 * Tests of the risks screen. Risks signs Ann in, taps My Alerts and checks that RisksView is on
 * top. An optional seed action is first handed to the session so it can change accounts, plans or
 * alerts. Cell, Rows and Tabs read views inside AndroidHost.Run and return plain values. Row
 * actions use "tapin list row id" commands, and their effects are checked on screen and in the
 * Store's alerts and Journal.
 */
using System;
using System.Linq;
using Android.App;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using AlreRia.Backend;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using Xunit;

namespace AlreRia.Tests
{
    /// <summary>The risk lists and what a risk's row does (J16-J23). Ann has open alerts 31 (newest) and 32, and ignored 33.</summary>
    public class RisksTests
    {
        /// <summary>
        /// The caller owns the returned session and must dispose it, as each test does with using.
        /// </summary>
        private static AppSession Risks(Action<Store> seed = null)
        {
            var app = new AppSession(seed);
            app.SignIn().Do("tap btnMyAlerts");
            Assert.Equal("RisksView", app.Top);
            return app;
        }

        private static void Paid(Store s)
        {
            // Single throws unless exactly one subscription exists. Plan 3 is the plan these tests
            // treat as paid, while plan 2 still counts as free.
            s.Subscriptions.Single().SubscriptionPlanId = 3;
        }

        private static string Cell(AppSession app, string list, int row, string id)
        {
            // Takes the row-th child of the list and reads the TextView whose resource id is named
            // by id. The row index refers to child views currently laid out, not to alert ids.
            return AndroidHost.Run(() => ((TextView)((ViewGroup)app.Find(list)).GetChildAt(row).FindViewById(AndroidHost.IdOf(id))).Text);
        }

        private static int Rows(AppSession app, string list = "first_list")
        {
            // Returns the list's child count, which is the number of rows shown.
            return AndroidHost.Run(() => ((ViewGroup)app.Find(list)).ChildCount);
        }

        private static string[] Tabs(AppSession app)
        {
            return AndroidHost.Run(() =>
            {
                var tabs = (TabLayout)app.Find("tabLayout");
                // Tab titles may include a count, for example Active (2) for Ann's two open
                // alerts.
                return Enumerable.Range(0, tabs.TabCount).Select(i => tabs.GetTabAt(i).Text).ToArray();
            });
        }

        private static void AddAlert(Store s)
        {
            // Alert 34 arrives now, so after a reload it is the newest and sorts to row 0, giving
            // three active rows.
            s.Alerts.Add(new Alert { AlertId = 34, AlreRiaDeviceId = 11, DeviceId = 21, AlertTypeId = 1, Severity = 3, Message = "New risk", LastAlertArrivedAt = DateTime.UtcNow });
        }

        [Fact]
        public void TheActiveRisksComeNewestFirstTheIgnoredLoadWithShowAndRefreshReloads()
        {
            using (var app = Risks())
            {
                // Only the active tab has a count at first; the other tabs get theirs once their
                // lists load.
                Assert.Equal(new[] { "Active (2)", "Ignored", "Archived" }, Tabs(app));
                // Row 0 is alert 31, the newest; its device shows as Unknown and its severity as
                // CRITICAL.
                Assert.Equal("Unknown", Cell(app, "first_list", 0, "txtDeviceName"));
                Assert.Equal("CRITICAL", Cell(app, "first_list", 0, "textViewAlertRiskLevelText"));
                Assert.Equal("Router", Cell(app, "first_list", 1, "txtDeviceName"));
                app.Do("item tabLayout 1");
                // Selecting the ignored tab does not fetch it: the list stays empty until Show is
                // tapped.
                Assert.Equal("Tap Show to present the risks", app.Text("txtNoRiskView"));
                // Here btnArchive serves as the Show button for the selected tab. After loading,
                // the title gains the count, 1 for alert 33.
                app.Do("tap btnArchive");
                Assert.Equal("Ignored (1)", Tabs(app)[1]);
                Assert.Equal("TV password", Cell(app, "third_list", 0, "tvMessage"));
                app.Do("item tabLayout 2", "tap btnArchive");
                Assert.Equal("Archived (-)", Tabs(app)[2]);
                // Alert 34 is added to the Store after the first load, so it appears only because
                // refresh reloads the list.
                AddAlert(app.Store);
                app.Do("item tabLayout 0", "tap refresh_icon");
                Assert.Equal(3, Rows(app));
                Assert.Equal("New risk", Cell(app, "first_list", 0, "tvMessage"));
            }
        }

        [Fact]
        public void InvokeTapItemSelectsThatTab()
        {
            using (var app = Risks())
            {
                // Calls InvokeTapItem directly and then waits for idle. Index 1 is the Ignored
                // tab, recognized by its empty-state text.
                AndroidHost.Run(() => ((AlreRia.Droid.Views.RisksView)AndroidHost.TopActivity).InvokeTapItem(1));
                AndroidHost.WaitIdle();
                Assert.Equal("Tap Show to present the risks", app.Text("txtNoRiskView"));
            }
        }

        [Fact]
        public void IgnoringARiskChangesItsStatusAndReloads()
        {
            using (var app = Risks())
            {
                // Ignoring row 0 sets alert 31 to status 2, and the reload leaves only alert 32,
                // the Router.
                app.Do("tapin first_list 0 btnIgnore");
                Assert.Equal(2, app.Store.Alerts.Single(a => a.AlertId == 31).Status);
                Assert.Equal(1, Rows(app));
                Assert.Equal("Router", Cell(app, "first_list", 0, "txtDeviceName"));
            }
        }

        [Fact]
        public void ArchivingARiskChangesItsStatusAndReloads()
        {
            using (var app = Risks())
            {
                // Archiving row 1 sets alert 32 to status 3, leaving alert 31 alone in the list.
                app.Do("tapin first_list 1 btnArchiveRisk");
                Assert.Equal(3, app.Store.Alerts.Single(a => a.AlertId == 32).Status);
                Assert.Equal(1, Rows(app));
                Assert.Equal("Telnet open", Cell(app, "first_list", 0, "tvMessage"));
            }
        }

        [Fact]
        public void AFailedArchiveMovesTheRowBackShowsTheErrorAndLetsRefreshRun()
        {
            using (var app = Risks())
            {
                // Alert 31 is removed from the Store while its row is still on screen, so acting
                // on row 0 fails on the server side.
                app.Store.Alerts.RemoveAll(a => a.AlertId == 31);
                app.Do("tapin first_list 0 btnArchiveRisk");
                Assert.Equal("Error", app.Text("alertTitle"));
                // Both rows are back in their first order, so the row moved by the archive action
                // is put back.
                Assert.Equal(new[] { "Factory password", "Telnet open" }, new[] { Cell(app, "first_list", 0, "tvMessage"), Cell(app, "first_list", 1, "tvMessage") });
                // After the dialog is dismissed, refresh must still run; the reload then shows
                // only alert 32.
                app.Do("dialog OK", "tap refresh_icon");
                Assert.Equal(1, Rows(app));
            }
        }

        [Fact]
        public void AFailedIgnoreKeepsTheRowShowsTheErrorAndStopsTheSpinner()
        {
            using (var app = Risks())
            {
                app.Store.Alerts.RemoveAll(a => a.AlertId == 31);
                app.Do("tapin first_list 0 btnIgnore");
                Assert.Equal("Please try again later", app.Text("alertMessageTextView"));
                // The failed ignore leaves both rows in place.
                Assert.Equal(2, Rows(app));
                // The spinner must not stay visible after the failure.
                Assert.NotEqual(ViewStates.Visible, app.Find("spinner").Visibility);
            }
        }

        [Theory]
        [InlineData(new[] { "Admin", "User" }, new[] { "Active (2)", "Ignored", "Archived" })]
        [InlineData(new[] { "User" }, new[] { "Active (2)", "Ignored" })]
        public void AnAdminRoleAnywhereInTheListGivesTheArchivedTab(string[] roles, string[] tabs)
        {
            // Roles are replaced before sign-in. Admin in any position adds the Archived tab, and
            // without it only two tabs exist.
            using (var app = Risks(s => s.FindAccount("ann@test.example").Roles = roles))
            {
                Assert.Equal(tabs, Tabs(app));
            }
        }

        [Fact]
        public void OnAFreePlanAskingTheProviderOffersAPurchaseThatDoesNotPay()
        {
            using (var app = Risks())
            {
                // Ann's plan is free by default, so Solve offers a purchase instead of a provider
                // call.
                app.Do("tapin first_list 0 buttonSolve");
                Assert.Equal("Click Purchase to allow Akita engineers to handle this risk for you", app.Text("alertMessageTextView"));
                app.Do("dialog Purchase");
                Assert.Empty(AndroidHost.Dialogs);
                // With no test purchase registered, the payment is logged as unsuccessful and no
                // provider call follows.
                Assert.Contains(app.Store.Journal, l => l.StartsWith("payment") && l.Contains("IsSuccessful=False"));
                Assert.DoesNotContain(app.Store.Journal, l => l.StartsWith("service provider call"));
            }
        }

        [Fact]
        public void AnOwnedOneTimePurchaseIsConsumedAndReported()
        {
            // The test purchase is registered statically on the billing plugin, so the finally
            // block clears it to keep it out of later tests.
            InAppBillingImplementation.AddTestPurchase(ItemType.InAppPurchase, new InAppBillingPurchase { Id = "p1", ProductId = "com.alreria.mob.one_time", PurchaseToken = "t1", State = PurchaseState.Purchased });
            try
            {
                using (var app = Risks())
                {
                    app.Do("tapin first_list 0 buttonSolve", "dialog Purchase");
                    // The journal line shows the product id without its package prefix, and that
                    // the purchase was not verified and granted no plan.
                    Assert.Contains("payment from ann@test.example: one_time via Google, IsSuccessful=True; not verified, no plan granted", app.Store.Journal);
                    // Consumed, it pays no second time.
                    app.Do("tapin first_list 0 buttonSolve", "dialog Purchase");
                    Assert.Contains(app.Store.Journal, l => l.StartsWith("payment") && l.Contains("IsSuccessful=False"));
                }
            }
            finally
            {
                InAppBillingImplementation.ClearTestPurchases();
            }
        }

        [Fact]
        public void OnAPaidPlanTheProviderIsAskedAboutTheRiskAfterConfirming()
        {
            using (var app = Risks(Paid))
            {
                app.Do("tapin first_list 0 buttonSolve");
                Assert.Equal("You want to call the service provider?(Net Help)", app.Text("alertMessageTextView"));
                // Yes sends the call for row 0, alert 31, and a success title follows.
                app.Do("dialog Yes");
                Assert.Contains("service provider call asked by ann@test.example for alert 31", app.Store.Journal);
                Assert.Equal("Successfully!", app.Text("alertTitle"));
            }
        }

        [Fact]
        public void OnAPaidPlanWithoutAProviderTheUserIsSentToChooseOne()
        {
            using (var app = Risks(s =>
            {
                Paid(s);
                // Clearing both provider fields leaves Ann with no provider.
                s.FindAccount("ann@test.example").ServiceProviderId = null;
                s.FindAccount("ann@test.example").ServiceProviderName = null;
            }))
            {
                app.Do("tapin first_list 0 buttonSolve");
                Assert.Equal("You are not assigned to any service provider", app.Text("alertMessageTextView"));
                // This button opens the provider list and no provider is called.
                app.Do("dialog Select service provider");
                Assert.Equal("ServiceProvidersView", app.Top);
                Assert.DoesNotContain(app.Store.Journal, l => l.StartsWith("service provider call"));
            }
        }

        [Fact]
        public void OnAFreePlanHowToFixOffersThePlans()
        {
            using (var app = Risks())
            {
                app.Do("tapin first_list 0 btnFix");
                Assert.Equal("To learn how to fix the risk, buy a subscription", app.Text("alertMessageTextView"));
                // On the Fix dialog, Purchase opens the providers screen rather than a billing
                // flow.
                app.Do("dialog Purchase");
                Assert.Equal("ServiceProvidersView", app.Top);
            }
        }

        [Fact]
        public void OnAPaidPlanHowToFixShowsTheAdvice()
        {
            using (var app = Risks(Paid))
            {
                // On a paid plan no dialog appears; the row shows its description and the Learn
                // link instead.
                app.Do("tapin first_list 0 btnFix");
                Assert.Empty(AndroidHost.Dialogs);
                Assert.Equal("Turn off Telnet.", Cell(app, "first_list", 0, "txtDescription"));
                Assert.True(AndroidHost.Run(() => ((ViewGroup)app.Find("first_list")).GetChildAt(0).FindViewById(AndroidHost.IdOf("txtLearn")).IsShown));
            }
        }

        [Fact]
        public void PlanTwoIsFreeForTheAdviceAndTheProvider()
        {
            using (var app = Risks(s =>
            {
                // Plan 2 is added and assigned, yet both Fix and Solve still treat it as free.
                s.Plans.Add(new Plan { SubscriptionPlanId = 2, Name = "Basic" });
                s.Subscriptions.Single().SubscriptionPlanId = 2;
            }))
            {
                app.Do("tapin first_list 0 btnFix");
                Assert.Equal("To learn how to fix the risk, buy a subscription", app.Text("alertMessageTextView"));
                // Cancel closes the Fix dialog before Solve is tried on the same row.
                app.Do("dialog Cancel", "tapin first_list 0 buttonSolve");
                Assert.Equal("Click Purchase to allow Akita engineers to handle this risk for you", app.Text("alertMessageTextView"));
            }
        }

        [Fact]
        public void LikesAndDislikesAreRecorded()
        {
            using (var app = Risks())
            {
                // Each tap adds one to a counter on the Store's alert: a like on alert 31 and a
                // dislike on alert 32.
                app.Do("tapin first_list 0 imgLike", "tapin first_list 1 imgDislike");
                Assert.Equal(1, app.Store.Alerts.Single(a => a.AlertId == 31).Likes);
                Assert.Equal(1, app.Store.Alerts.Single(a => a.AlertId == 32).Dislikes);
            }
        }

        [Fact]
        public void ARescanIsConfirmedRecordedAndReloadsTheList()
        {
            using (var app = Risks())
            {
                app.Do("tap rescan_icon");
                Assert.Equal("You want to start rescanning your network?", app.Text("alertMessageTextView"));
                // Alert 34 is added while the confirmation is open, so three rows show that
                // confirming reloads the list.
                AddAlert(app.Store);
                // The confirm button is addressed by its view id rather than its label.
                app.Do("dialog textViewMessageButton1");
                Assert.Contains("rescan of the home network asked by ann@test.example", app.Store.Journal);
                Assert.Equal(3, Rows(app));
            }
        }

        [Fact]
        public void WithoutRescanRightsTheRescanIconIsHidden()
        {
            using (var app = Risks(s => s.FindAccount("ann@test.example").AllowRescan = false))
            {
                // Gone rather than Invisible, so the icon takes no space in the toolbar.
                Assert.Equal(ViewStates.Gone, app.Find("rescan_icon").Visibility);
            }
        }

        [Fact]
        public void LeavingTheScreenMarksTheRowsShownAsSeen()
        {
            using (var app = Risks())
            {
                // Going back marks both active rows as seen, listed in Store order 31 then 32.
                // Ignored alert 33 was never displayed and stays unmarked.
                app.Do("back");
                Assert.Equal(new[] { 31, 32 }, app.Store.Alerts.Where(a => a.Shown).Select(a => a.AlertId));
            }
        }
    }
}
