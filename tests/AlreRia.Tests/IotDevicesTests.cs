/*
 * Tests the IoT device screens: the Monitored, Bandwidth and Archived tabs with their counts, the
 * active and archived lists, the bandwidth ranking, the per-device popup menu with rename and
 * photo upload, and long-press archiving. OpenDevices signs in with an optional store seed and
 * opens the device screen. Tabs and Rows turn the visible state into strings, and Rows relies on
 * each row's icon carrying the device id as its content description. With the default seed,
 * devices 21 and 22 are active and 23 is archived.
 */
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Xunit;

namespace AlreRia.Tests
{
    public class IotDevicesTests
    {
        /// <summary>
        /// The seed goes straight to AppSession. The caller owns the returned session and must
        /// dispose it, as every test here does with using.
        /// </summary>
        private static AppSession OpenDevices(Action<AlreRia.Backend.Store> seed = null)
        {
            var app = new AppSession(seed);
            app.SignIn().Do("tap btnIotDevices");
            return app;
        }

        private static string Tabs()
        {
            // Reads the titles of the standard tab widget in the top activity, joined by comma and
            // space, for example "Monitored (2), Bandwidth (2), Archived (1)".
            return AndroidHost.Run(() =>
            {
                var tabs = AndroidHost.TopActivity.FindViewById<TabWidget>(Android.Resource.Id.Tabs);
                return string.Join(", ", Enumerable.Range(0, tabs.TabCount).Select(i => ((TextView)tabs.GetChildTabViewAt(i).FindViewById(Android.Resource.Id.Title)).Text));
            });
        }

        /// <summary>The device ids of a list's rows, from their icons.</summary>
        private static string Rows(AppSession app, string list)
        {
            return AndroidHost.Run(() =>
            {
                var rows = (ViewGroup)app.Find(list);
                // Each child of the list is one row. Its icon's ContentDescription is taken, so
                // the result lists ids in display order, such as "21 22".
                return string.Join(" ", Enumerable.Range(0, rows.ChildCount).Select(i => rows.GetChildAt(i).FindViewById(AndroidHost.IdOf("imageViewDeviceIcon")).ContentDescription));
            });
        }

        private static string Photo()
        {
            // Each call writes a new, uniquely named file in the temp folder, so two picks in one
            // test never share a name. Its four bytes match the "(4 bytes)" the journal lines
            // expect.
            var path = Path.Combine(Path.GetTempPath(), "alreria-photo-" + Guid.NewGuid().ToString("N") + ".png");
            File.WriteAllBytes(path, new byte[] { 0x89, 0x50, 0x4e, 0x47 });
            return path;
        }

        [Fact]
        public void TheListsShowTheDevicesWithTheirCountsAndRefresh()
        {
            using (var app = OpenDevices())
            {
                Assert.Equal("Monitored (2), Bandwidth (2), Archived (1)", Tabs());
                Assert.Equal("21 22", Rows(app, "ActiveList"));
                Assert.Equal("23", Rows(app, "ArchiveList"));
                // Archiving device 21 directly in the store shows up only after refresh_btn
                // reloads the screen. The counts then go from 2/2/1 to 1/1/2.
                app.Store.Devices.Single(d => d.DeviceId == 21).IsArchived = true;
                app.Do("tap refresh_btn");
                Assert.Equal("Monitored (1), Bandwidth (1), Archived (2)", Tabs());
                Assert.Equal("22", Rows(app, "ActiveList"));
            }
        }

        [Fact]
        public void OnlyTheDevicesOfTheAkitaAskedForAreActive()
        {
            // Setting device 22's AlreRiaDeviceId to 12 leaves only 21 in the first list. Opening
            // the second entry under My devices must then show just 22, and the tab counts follow
            // that filter.
            using (var app = OpenDevices(s => s.Devices.Single(d => d.DeviceId == 22).AlreRiaDeviceId = 12))
            {
                Assert.Equal("21", Rows(app, "ActiveList"));
                app.Do("back", "tap btnMyDevices", "tapin MvxListView 1 textViewIotDevicesText");
                Assert.Equal("22", Rows(app, "ActiveList"));
                Assert.Equal("Monitored (1), Bandwidth (1), Archived (1)", Tabs());
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void WithoutAPaidPlanTheRankingOffersToBuyASubscription(bool noSubscription)
        {
            using (var app = OpenDevices(s => { if (noSubscription) s.Subscriptions.Clear(); }))
            {
                // Whether the default subscription is kept or removed, opening the ranking must
                // show the buy dialog and keep the recycler view hidden. The dialog's button must
                // lead to the providers screen.
                app.Do("tap Bandwidth (2)", "tap bandwidth");
                Assert.Equal("You should buy a subscription", app.Text("alertMessageTextView"));
                Assert.False(app.Find("horizontal_recycler_view").IsShown);
                app.Do("dialog Buy subscription");
                Assert.Equal("ServiceProvidersView", app.Top);
            }
        }

        [Fact]
        public void APaidPlanRanksTheDevicesByTrafficScaledToTenStars()
        {
            // With SubscriptionPlanId set to 3, opening the ranking must show no dialog.
            using (var app = OpenDevices(s => s.Subscriptions.Single().SubscriptionPlanId = 3))
            {
                app.Do("tap Bandwidth (2)", "tap bandwidth");
                Assert.Empty(AndroidHost.Dialogs);
                var ranking = AndroidHost.Run(() =>
                {
                    var rows = (RecyclerView)app.Find("horizontal_recycler_view");
                    // Each ranking row is read as its first child's text, then a colon, then the
                    // number of yellow star images among the row's children.
                    return Enumerable.Range(0, rows.ChildCount).Select(i => (ViewGroup)rows.GetChildAt(i)).Select(row =>
                        ((TextView)row.GetChildAt(0)).Text + ":" + Enumerable.Range(0, row.ChildCount).Select(row.GetChildAt)
                            .Count(v => v is ImageView image && AndroidHost.ImageName(image) == "drawable/yellow_star")).ToList();
                });
                // The expected ranking is a row with an empty label and ten stars, followed by
                // Router with two stars.
                Assert.Equal(new[] { ":10", "Router:2" }, ranking);
            }
        }

        [Fact]
        public void RenamingADeviceFromItsMenuSavesTheNameAndReloads()
        {
            using (var app = OpenDevices())
            {
                // Tapping the icon in row 1 opens the popup menu. Renaming device 22 must save the
                // name at the backend, and the reloaded row must show it.
                app.Do("tapin ActiveList 1 imageViewDeviceIcon", "dialog Rename", "type edName Hall camera", "dialog Confirm");
                Assert.Equal("Hall camera", app.Store.Devices.Single(d => d.DeviceId == 22).Name);
                Assert.Equal("Hall camera", AndroidHost.Run(() => ((TextView)((ViewGroup)app.Find("ActiveList")).GetChildAt(1).FindViewById(AndroidHost.IdOf("txtName"))).Text));
            }
        }

        [Fact]
        public void AnEmptyNameIsNotSentAndAKnownVendorHasNoIdentifyItem()
        {
            using (var app = OpenDevices())
            {
                app.Do("tapin ActiveList 0 imageViewDeviceIcon");
                Assert.Equal(new[] { "Rename" }, AndroidHost.Run(() =>
                {
                    var menu = AndroidHost.PopupMenus.Single().Menu;
                    // Only visible menu items are collected, and for device 21, whose vendor is
                    // known, Rename must be the only one.
                    return Enumerable.Range(0, menu.Size()).Select(menu.GetItem).Where(m => m.IsVisible).Select(m => m.TitleFormatted.ToString()).ToArray();
                }));
                // The type step with no text leaves the name field empty, and confirming must not
                // change the stored name.
                app.Do("dialog Rename", "type edName", "dialog Confirm");
                Assert.Equal("Router", app.Store.Devices.Single(d => d.DeviceId == 21).Name);
            }
        }

        [Fact]
        public void APhotoOfAnUnknownDeviceIsUploadedAndEarnsAPoint()
        {
            using (var app = OpenDevices())
            {
                // The naming menu item opens the upload dialog, where model, link and a camera
                // photo are entered. tvFile becoming visible shows that the picked file was
                // accepted.
                app.Do("tapin ActiveList 1 imageViewDeviceIcon", "dialog popup_menu_name_your_iot", "type edName Cam X2", "type edLink https://vendor.example/x2",
                    "tap imgCamera", "pick " + Photo());
                Assert.True(app.Find("tvFile").IsShown);
                app.Do("dialog Upload");
                Assert.Equal("Congratulations! You earned a loyalty point", app.Text("alertMessageTextView"));
                // The journal line names the device, the uploader, a file name starting with
                // "img", the byte count, the model and the link, and the account's points go from
                // one to two.
                Assert.Contains(app.Store.Journal, l => l.StartsWith("photo of device 22 from ann@test.example: img") && l.EndsWith("(4 bytes), Model=Cam X2, Link=https://vendor.example/x2"));
                Assert.Equal(2, app.Store.FindAccount("ann@test.example").LoyaltyPoints);
                // The congratulation dialog's Check my points button leads to the loyalty screen.
                app.Do("dialog Check my points");
                Assert.Equal("LoyaltiView", app.Top);
            }
        }

        [Fact]
        public void UploadSendsAChosenFileEachTimeAndNothingWithoutAPhoto()
        {
            using (var app = OpenDevices())
            {
                // The item step taps the row itself, which opens the upload dialog. Uploading with
                // no file chosen must show no dialog and send nothing.
                app.Do("item ActiveList 1", "dialog Upload");
                Assert.Empty(AndroidHost.Dialogs);
                Assert.DoesNotContain(app.Store.Journal, l => l.StartsWith("photo"));
                var photo = Photo();
                app.Do("item ActiveList 1", "tap imgFile", "pick " + photo, "dialog Upload");
                // With no model typed, the upload reports Model=Unknown and an empty link.
                Assert.Contains(app.Store.Journal, l => l.StartsWith("photo of device 22 from ann@test.example: " + Path.GetFileName(photo) + " (4 bytes), Model=Unknown, Link="));
                // The closed screen's handler opens a second chooser; the live screen still gets its file.
                var second = Photo();
                app.Do("dialog OK", "back", "tap btnIotDevices", "item ActiveList 1", "tap imgFile", "pick " + second, "back");
                Assert.True(app.Find("tvFile").IsShown);
                app.Do("dialog Upload");
                Assert.Contains(app.Store.Journal, l => l.StartsWith("photo of device 22 from ann@test.example: " + Path.GetFileName(second)));
            }
        }

        [Fact]
        public void ManyDevicesWithoutAnAddressAreListed()
        {
            // Adds 17 devices, ids 60 to 76, each with an empty IP and owned by the signed-in
            // account. Together with the two seeded active devices they make 19 in both active
            // tabs.
            using (var app = OpenDevices(s => s.Devices.AddRange(Enumerable.Range(60, 17).Select(i =>
                new AlreRia.Backend.Device { DeviceId = i, Owner = "ann@test.example", MacAddress = "3c:00:00:00:00:" + i, Name = "Plug", Ip = "", State = 1 }))))
            {
                Assert.Equal("Monitored (19), Bandwidth (19), Archived (1)", Tabs());
            }
        }

        [Fact]
        public void DevicesWithoutAnAkitaAreListed()
        {
            // Removing every hub owned by the account must not hide its devices, so the counts
            // match the default seed.
            using (var app = OpenDevices(s => s.Akitas.RemoveAll(k => k.Owner == "ann@test.example")))
            {
                Assert.Equal("Monitored (2), Bandwidth (2), Archived (1)", Tabs());
            }
        }

        [Fact]
        public void AnArchivedDeviceWithoutAVendorOpensTheUploadDialog()
        {
            // Clearing the vendor of archived device 23 must still let its row open the upload
            // dialog without any crash.
            using (var app = OpenDevices(s => s.Devices.Single(d => d.DeviceId == 23).Vendor = null))
            {
                app.Do("tap Archived (1)", "item ArchiveList 0");
                Assert.True(app.Find("imgFile").IsShown);
                Assert.Empty(AndroidHost.Crashes);
            }
        }

        [Fact]
        public void ALongPressArchivesAnActiveDevice()
        {
            using (var app = OpenDevices())
            {
                // A long press on an active row asks for confirmation, and after Confirm both the
                // store and the tab counts show the device archived.
                app.Do("longtap ActiveList 0");
                Assert.Equal("Please confirm you want to ignore this IoT device", app.Text("alertMessageTextView"));
                app.Do("dialog Confirm");
                Assert.True(app.Store.Devices.Single(d => d.DeviceId == 21).IsArchived);
                Assert.Equal("Monitored (1), Bandwidth (1), Archived (2)", Tabs());
            }
        }

        [Fact]
        public void ALongPressRestoresAnArchivedDevice()
        {
            using (var app = OpenDevices())
            {
                // On the archive tab the same gesture restores device 23, and the counts move to
                // 3/3/0.
                app.Do("tap Archived (1)", "longtap ArchiveList 0");
                Assert.Equal("Please confirm you want to mark this IoT device as active", app.Text("alertMessageTextView"));
                app.Do("dialog Confirm");
                Assert.False(app.Store.Devices.Single(d => d.DeviceId == 23).IsArchived);
                Assert.Equal("Monitored (3), Bandwidth (3), Archived (0)", Tabs());
            }
        }
    }
}
