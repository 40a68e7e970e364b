/*
 * Shows the user's IoT devices in three tabs (active, bandwidth, archived). It also shows a device
 * rating list, a per-device popup menu, and photo or file pickers for uploads. OnCreate wires
 * view-model and static Core.Constants events to handlers here. Each OnDevices event rebuilds the
 * tabs through SetSubsribe and InitTabs, and RefreshClick records the current tab so the rebuild
 * can restore it. Camera and file picks go out as activity requests and come back through
 * OnRequestPermissionsResult and OnActivityResult, which hand bytes or a resolved path to
 * ViewModel.SetFile.
 */
using Android;
using Android.App;
using Android.OS;
using MvvmCross.Droid.Views;
using AlreRia.Core.ViewModels;
using Android.Support.V7.Widget;
using AlreRia.Droid.Services;

using Android.Widget;
using Android.Webkit;
using System;
using System.Collections.Generic;
using Android.Views;
using Newtonsoft.Json;
using System.Linq;
using AlreRia.Core.Api.Models;

using Android.Net;
using Android.Provider;
using Android.Database;
using static Android.Support.V7.Widget.RecyclerView;
using MvvmCross.Binding.Droid.Views;
using Android.Preferences;
using AlreRia.Core.Api.Models.Alerts;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using Android.Graphics;
using System.IO;

namespace AlreRia.Droid.Views
{
    /// <summary>
    /// Locked to portrait. The empty label leaves the title to the custom title_text view set in
    /// OnCreate.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/IotTheme", Label = "")]
    public class IotDevicesView : BaseView<IotDevicesViewModel>
    {
        /// <summary>
        /// Read from string resources in OnCreate. Each value is both a tab's visible label prefix
        /// and its tag for SetCurrentTabByTag.
        /// </summary>
        private string TAB_MONITORED;
        private string TAB_SECURED;
        private string TAB_ARCHIVED;
        private string TAB_BANDWIDTH;

        TabHost tabHost;
        TabHost.TabSpec tabSecured;
        TabHost.TabSpec tabMonitored;
        TabHost.TabSpec tabArchived;
        TabHost.TabSpec tabBandwidth;

        /// <summary>
        /// Tag of the tab that was showing when RefreshClick ran. It stays null until the first
        /// refresh, so InitTabs then leaves the first tab selected.
        /// </summary>
        string tabTagBeforeRefresh;

        /// <summary>
        /// Set by OpenCameraUpload and cleared in OnResume and when the camera permission result
        /// arrives.
        /// </summary>
        private bool _cameraRequest;

        private delegate void OpenCamera();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            TAB_MONITORED = Resources.GetString(Resource.String.secure);
            TAB_SECURED = Resources.GetString(Resource.String.security_report);
            TAB_ARCHIVED = Resources.GetString(Resource.String.monitored_tital);
            TAB_BANDWIDTH = Resources.GetString(Resource.String.bandwidth);

            SetContentViewBase(Resource.Layout.IotDevicesView, "IoT devices", false, true);

            Android.Widget.Toolbar toolbar = (Android.Widget.Toolbar)FindViewById(Resource.Id.toolbar);
            SetActionBar(toolbar);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            FindViewById<TextView>(Resource.Id.titile_text).Text = Resources.GetString(Resource.String.iot_protected_device);
            FindViewById<TextView>(Resource.Id.titile_text).SetTypeface(null, TypefaceStyle.Normal);
            
            FindViewById<ImageView>(Resource.Id.refresh_btn).Click += RefreshClick;
            FindViewById<Button>(Resource.Id.bandwidth).Click += ShowBand;
            // A single MyLongClickListener instance serves both the active and archived lists.
            FindViewById<MvxListView>(Resource.Id.ActiveList).OnItemLongClickListener = FindViewById<MvxListView>(Resource.Id.ArchiveList).OnItemLongClickListener = new MyLongClickListener(ViewModel);
         
            // Calls the base spinner directly, so the override below, which also shows the
            // no-internet state, is not used on first load.
            base.ShowSpinner();
            ViewModel.ShowSpinner += ShowLoading;
            // The view model raises OnDevices once device data is ready, and each raise rebuilds
            // the tabs.
            ViewModel.OnDevices += SetSubsribe;
            ViewModel.ShowPopupMenu += ShowPopupMenu;
            
            Core.Constants.OpenFile += OpenFolderUpload;
            Core.Constants.OpenCamera += OpenCameraUpload;

            // The camera launcher is reachable both from the static Core.Constants.OpenCamera
            // event and from this delegate on the view model.
            ViewModel.OpenCameraDelegate = new IotDevicesViewModel.OpenCamera(OpenCameraUpload);

            
                // The rating list stays hidden until ShowRating fills it.
                FindViewById<RecyclerView>(Resource.Id.horizontal_recycler_view).Visibility = ViewStates.Gone;
           
        }

        private void ShowBand(object sender, EventArgs e)
        {
            ShowRating();
        }

        private void ShowRating()
        {

            // A missing subscription or plan id 1 gets the view model's popup instead of the
            // rating list.
            if (ViewModel.AccountInfoData.SubscriptionDto == null || ViewModel.AccountInfoData.SubscriptionDto.SubscriptionPlanId == 1)
            {
                ViewModel.ShowPopup();
                return;
            }
            FindViewById<Button>(Resource.Id.bandwidth).Visibility = ViewStates.Gone;
            FindViewById<TextView>(Resource.Id.bandwidth_label).Visibility = ViewStates.Gone;

            List<IotRating> iotRating = new List<IotRating>();

            if (ViewModel.OtherDevicesCollectionActive != null)
            {
                for (int i = 0; i < ViewModel.OtherDevicesCollectionActive.Count(); i++)
                {
                    // The cast to int truncates any fractional part of Rating.
                    iotRating.Add(new IotRating() { Device = ViewModel.OtherDevicesCollectionActive[i].Name, Rating = (int)ViewModel.OtherDevicesCollectionActive[i].Rating });
                }
            }

            // OrderBy then Reverse gives highest rating first. Devices with equal ratings end up
            // in reverse of their original order. For example, ratings 3, 7, 7 become 7, 7, 3, and
            // the two 7s swap places.
            List<IotRating> sortedRatings = iotRating.OrderBy(x => x.Rating).Reverse().ToList();

            var ratingAdapter = new IotAdapter(sortedRatings);

            var recyclerView = FindViewById<RecyclerView>(Resource.Id.horizontal_recycler_view);
            recyclerView.SetAdapter(ratingAdapter);
            // The default LinearLayoutManager lays the rows out vertically.
            recyclerView.SetLayoutManager(new LinearLayoutManager(this));

            FindViewById<RecyclerView>(Resource.Id.horizontal_recycler_view).Visibility = ViewStates.Visible;
            
        }
               

        private void ShowPopupMenu(DeviceDto device)
        {
            // A device not found in the active array is assumed to be in the archived list.
            var devicePos = Array.IndexOf(ViewModel.OtherDevicesCollectionActive, device);
            var devicesList = FindViewById<MvxListView>(Resource.Id.ActiveList);
            if (devicePos == -1)
            {
                devicesList = FindViewById<MvxListView>(Resource.Id.ArchiveList);
            }

            // ChildCount of a ListView covers only the rows currently laid out, so a device
            // scrolled off screen will not be found.
            var count = devicesList.ChildCount;

            ImageView popupViewInfo = null;

            // Walks row, then inner group, then leaf view, keeping the last ImageView seen. The
            // anchor is the ImageView whose ContentDescription equals the device id. Each level
            // repeats the match test so a hit breaks out of every loop. Every row and each row
            // child is cast to ViewGroup.
            for (var i = 0; i < count; i++)
            {
                var row = (ViewGroup)devicesList.GetChildAt(i);
                for (var g = 0; g < row.ChildCount; g++)
                {
                    var innerGroup = ((ViewGroup)row.GetChildAt(g));
                    for (var j = 0; j < innerGroup.ChildCount; j++)
                    {


                        var child = innerGroup.GetChildAt(j);

                        // Compares the exact runtime type name, so subclasses of ImageView are not
                        // matched here.
                        if (child.GetType().Name == "ImageView")
                        {
                            popupViewInfo = (ImageView)child;

                            if (!String.IsNullOrEmpty(popupViewInfo.ContentDescription))
                            {
                                if (popupViewInfo.ContentDescription == device.DeviceId.ToString())
                                {
                                    break;
                                }
                            }

                        }
                        else
                        {
                            if (popupViewInfo != null)
                            {
                                if (popupViewInfo.ContentDescription == device.DeviceId.ToString())
                                {
                                    break;
                                }
                            }
                        }
                    }
                    if (popupViewInfo != null)
                    {
                        if (popupViewInfo.ContentDescription == device.DeviceId.ToString())
                        {
                            break;
                        }
                    }
                }
                if (popupViewInfo != null)
                {
                    if (popupViewInfo.ContentDescription == device.DeviceId.ToString())
                    {
                        break;
                    }
                }


            }

            if (popupViewInfo != null)
            {

                // If no row matched, popupViewInfo may still hold the last ImageView scanned, so
                // the id is checked again before anchoring the menu.
                if (popupViewInfo.ContentDescription == device.DeviceId.ToString())
                {
                    Android.Widget.PopupMenu popup = new Android.Widget.PopupMenu(this, popupViewInfo);
                    popup.Inflate(Resource.Menu.popup_menu);
                    // Item 1 of the inflated menu appears only when the vendor is missing or named
                    // "Unknown".
                    if (device.Vendor == null || device.Vendor.Name == "Unknown")
                        popup.Menu.GetItem(1).SetVisible(true);
                    else
                        popup.Menu.GetItem(1).SetVisible(false);
                  
                    popup.MenuItemClick += (object sender, Android.Widget.PopupMenu.MenuItemClickEventArgs e) => {
                        switch (e.Item.ItemId)
                        {
                            case (Resource.Id.popup_menu_rename):

                                // Same Refresh and OnStartCalled flags that RefreshClick sets
                                // before restarting the view model.
                                ViewModel.Refresh = true;
                                ViewModel.OnStartCalled = false;
                                ViewModel.RenameDevice(device);
                                break;
                            case (Resource.Id.popup_menu_name_your_iot):
                                ViewModel.OnItemSelected(device);
                                break;
                        }
                    };
                    popup.DismissEvent += (object sender, Android.Widget.PopupMenu.DismissEventArgs e) =>
                    {
                    };

                    popup.Show();
                }
            }



        }

        private void OpenCameraUpload()
        {
            // The flag ends up true whatever its previous value.
            if (!_cameraRequest)
            {
                _cameraRequest = true;
            }

            GetPermissionCamera();
        }

        protected override void OnResume()
        {
            base.OnResume();

            _cameraRequest = false;
        }

        /// <summary>
        /// Runs the refresh on the UI thread. The null sender and args are fine because
        /// RefreshClick does not read them.
        /// </summary>
        private void Refresh()
        {
            RunOnUiThread(() =>
            {
                RefreshClick(null, null);

            });
        }

        private void RefreshClick(object sender, EventArgs e)
        {
            // A refresh already in progress makes a second tap do nothing.
            if (ViewModel.IsLoading)
                return;
            FindViewById<RecyclerView>(Resource.Id.horizontal_recycler_view).Visibility = ViewStates.Gone;
            // InitTabs, reached later through OnDevices, reads this tag to reselect the same tab
            // after the rebuild.
            tabTagBeforeRefresh = tabHost.CurrentTabTag;
            ViewModel.Refresh = true;
            ViewModel.OnStartCalled = false;
            ViewModel.Start();
        }

        private void InitTabs()
        {
            tabHost = (TabHost)FindViewById(Resource.Id.customtabhost);
            tabHost.SetOnTabChangedListener(new ChangeListener(ViewModel));

            if (ViewModel.Refresh)
            {
                // On a rebuild the archived tab is selected before the old tab views are removed
                // and the three tabs are added again.
                tabHost.SetCurrentTabByTag(TAB_ARCHIVED);
                tabHost.TabWidget.RemoveAllViews();
            }

            tabHost.Setup();

            tabMonitored = tabHost.NewTabSpec(TAB_MONITORED);
            // The label shows a count. When the array is null, the ?. yields null and the
            // concatenation gives an empty count such as "Label ()".
            tabMonitored.SetIndicator(TAB_MONITORED +" (" + ViewModel.OtherDevicesCollectionActive?.Length + ")");
            tabMonitored.SetContent(Resource.Id.tabSecured);
            tabHost.AddTab(tabMonitored);

            tabBandwidth = tabHost.NewTabSpec(TAB_BANDWIDTH);
            tabBandwidth.SetIndicator(TAB_BANDWIDTH +" (" + ViewModel.OtherDevicesCollectionActive?.Length + ")");
            tabBandwidth.SetContent(Resource.Id.tabBandwith);
            tabHost.AddTab(tabBandwidth);

            tabArchived = tabHost.NewTabSpec(TAB_ARCHIVED);
            tabArchived.SetIndicator(TAB_ARCHIVED + " (" + ViewModel.OtherDevicesCollectionArchive?.Length + ")");
            tabArchived.SetContent(Resource.Id.tabArchived);
            tabHost.AddTab(tabArchived);

            // The first tab is selected first, then replaced by the tab saved before a refresh
            // when there is one.
            tabHost.SetCurrentTabByTag(TAB_MONITORED);
            if (tabTagBeforeRefresh != null)
            {
                tabHost.SetCurrentTabByTag(tabTagBeforeRefresh);
            }


            if (ViewModel.OtherDevicesCollectionActive == null || ViewModel.OtherDevicesCollectionActive?.Length == 0)
            {
                FindViewById<TextView>(Resource.Id.noDevices).Visibility = ViewStates.Visible;
            }
            else
            {
                FindViewById<TextView>(Resource.Id.noDevices).Visibility = ViewStates.Gone;
            }

            var tabWidget = FindViewById<TabWidget>(Android.Resource.Id.Tabs);

            // The fixed count of 3 matches the three AddTab calls above. Each tab's built-in title
            // view is shrunk to 12.
            for (int i = 0; i < 3; i++)
            {
                var v = tabWidget.GetChildTabViewAt(i);
                TextView tv = (TextView)v.FindViewById(Android.Resource.Id.Title);

                tv.TextSize = 12;
            }


            FindViewById<Button>(Resource.Id.bandwidth).Visibility = ViewStates.Visible;
            FindViewById<TextView>(Resource.Id.bandwidth_label).Visibility = ViewStates.Visible;

            HideCustomSpinner();
            
            // Replaces the ChangeListener set at the top of this method, so only
            // MyOnTabChangeListener handles later tab changes.
            tabHost.SetOnTabChangedListener(new MyOnTabChangeListener(this));
         
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            // An empty result array means the permission dialog was interrupted, so nothing is
            // done.
            if (grantResults.Length == 0)
            {
                return;
            }
            // Request code 101 is the camera permission asked for in GetPermissionCamera. When it
            // is granted, the capture intent starts with result code 2.
            if (requestCode == 101)
            {
                _cameraRequest = false;

                if (grantResults[0] == Permission.Granted)
                {
                    var intent = new Intent("android.media.action.IMAGE_CAPTURE");
                    StartActivityForResult(intent, 2);
                }

            }
        }

        private void OpenFolderUpload()
        {
            Intent intent = new Intent();
            // Accepts any MIME type through a chooser. Request code 123 is not matched by name in
            // OnActivityResult and falls into its general branch.
            intent.SetType("*/*");
            intent.SetAction(Intent.ActionGetContent);
            StartActivityForResult(Intent.CreateChooser(intent, this.Resources.GetString(Resource.String.select_picture)), 123);
        }

        protected override async void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Request code 2 is the camera capture started in GetPermissionCamera or after its
            // permission grant. The image comes back as the Bitmap in the "data" extra.
            if (requestCode == 2)
            {
                if (data != null)
                {
                
                    Core.Constants.SetFile?.Invoke("visible");
                    var bitmap = (Bitmap)data.Extras.Get("data");
                    MemoryStream stream = new MemoryStream();
                    // PNG is lossless, so the quality argument of 0 does not lower quality.
                    bitmap.Compress(Bitmap.CompressFormat.Png, 0, stream);
                    byte[] bitmapData = stream.ToArray();
                    ViewModel.SetFile(bitmapData);
                    return;
                }
            }


            // Any other result carrying data is treated as a picked file. The storage permission
            // request does not wait for an answer, and SetFile is called straight away with the
            // resolved path, which may be null.
            if (data != null)
            {
               
                if (ContextCompat.CheckSelfPermission(
                    this,
                    Manifest.Permission.ReadExternalStorage) != Permission.Granted)
                {
                    ActivityCompat.RequestPermissions(
                        this,
                        new string[] { Manifest.Permission.ReadExternalStorage }, 0);
                }
                ViewModel.SetFile(GetActualPathFromFile(data.Data));
            }
        }

        

        private String GetActualPathFromFile(Android.Net.Uri uri)
        {
            // Document URIs exist from API level 19, so older devices skip to the scheme checks
            // below.
            bool isKitKat = (int)Build.VERSION.SdkInt >= 19;
            if (isKitKat && DocumentsContract.IsDocumentUri(this, uri))
            {
                // ExternalStorageProvider
                if (isExternalStorageDocument(uri))
                {
                    string docId = DocumentsContract.GetDocumentId(uri);
                    // A document id looks like "primary:Download/a.txt", which becomes the
                    // external storage directory plus "/Download/a.txt". A storage prefix other
                    // than "primary" matches no branch and the method returns null.
                    string[] split = docId.Split(':');
                    string type = split[0];
                    if ("primary".Equals(type, StringComparison.OrdinalIgnoreCase))
                    {
                        return Android.OS.Environment.ExternalStorageDirectory + "/" + split[1];
                    }
                }
                // DownloadsProvider
                else if (isDownloadsDocument(uri))
                {
                    string docId = DocumentsContract.GetDocumentId(uri);
                    Android.Net.Uri contentUri = null;
                    try
                    {
                        // A numeric Downloads id is appended to the public downloads URI. A
                        // "raw:" id carries the file's path itself; any other id has no path to
                        // look up, and contentUri stays null, as it does if the append throws.
                        if (long.TryParse(docId, out _))
                        {
                            contentUri = ContentUris.WithAppendedId(Android.Net.Uri.Parse("content://downloads/public_downloads"), long.Parse(docId));
                        }
                        else if (docId.StartsWith("raw:"))
                        {
                            return docId.Substring(4);
                        }
                    }
                    catch (Exception)
                    {

                    }

                    return getDataColumn(this, contentUri, null, null);
                }
                // MediaProvider
                else if (isMediaDocument(uri))
                {
                    string docId = DocumentsContract.GetDocumentId(uri);
                    // An id such as "image:42" picks the images table and queries the row where
                    // _id is 42. An unrecognised prefix leaves contentUri null, and getDataColumn
                    // then returns null.
                    string[] split = docId.Split(':');
                    string type = split[0];

                    Android.Net.Uri contentUri = null;
                    if ("image".Equals(type))
                    {
                        contentUri = MediaStore.Images.Media.ExternalContentUri;
                    }
                    else if ("video".Equals(type))
                    {
                        contentUri = MediaStore.Video.Media.ExternalContentUri;
                    }
                    else if ("audio".Equals(type))
                    {
                        contentUri = MediaStore.Audio.Media.ExternalContentUri;
                    }

                    string selection = "_id=?";
                    string[] selectionArg = new string[] { split[1] };

                    return getDataColumn(this, contentUri, selection, selectionArg);
                }
            }
            // MediaStore (and general)
            else if ("content".Equals(uri.Scheme, StringComparison.OrdinalIgnoreCase))
            {

                // For this authority the last path segment is returned in place of a queried
                // column.
                if (isGooglePhotosUri(uri))
                {
                    return uri.LastPathSegment;
                }

                return getDataColumn(this, uri, null, null);
            }
            // File
            else if ("file".Equals(uri.Scheme, StringComparison.OrdinalIgnoreCase))
            {
                return uri.Path;
            }

            return null;
        }

        /// <summary>
        /// Without camera permission, a request is made with code 101 and the result continues in
        /// OnRequestPermissionsResult. With permission already held, the capture activity starts at
        /// once.
        /// </summary>
        private void GetPermissionCamera()
        {
            if (ContextCompat.CheckSelfPermission(
                this,
                Manifest.Permission.Camera) != Permission.Granted)
            {
                ActivityCompat.RequestPermissions(
                this,
                new string[] { Manifest.Permission.Camera }, 101);
                if (!ActivityCompat.ShouldShowRequestPermissionRationale(this, Manifest.Permission.Camera))
                {
                    ActivityCompat.RequestPermissions(
                    this,
                    new string[] { Manifest.Permission.Camera }, 101);
                    return;
                }  
            }
            else
            {
                var intent = new Intent("android.media.action.IMAGE_CAPTURE");
                StartActivityForResult(intent, 2);
            }
        }

        /// <summary>
        /// Reads the "_data" column of the first row, or returns null if nothing matches or there
        /// is no URI to query. The cursor is closed in every case, including when
        /// GetColumnIndexOrThrow throws.
        /// </summary>
        public static String getDataColumn(Context context, Android.Net.Uri uri, String selection, String[] selectionArgs)
        {
            if (uri == null)
            {
                return null;
            }

            ICursor cursor = null;
            // In MediaStore tables "_data" is the column that holds a file-system path.
            string column = "_data";
            string[] projection = {
        column
    };

            try
            {
                cursor = context.ContentResolver.Query(uri, projection, selection, selectionArgs, null);
                if (cursor != null && cursor.MoveToFirst())
                {
                    int index = cursor.GetColumnIndexOrThrow(column);
                    return cursor.GetString(index);
                }
            }
            finally
            {
                if (cursor != null)
                    cursor.Close();
            }
            return null;
        }

        /// <summary>
        /// The authority checks below use ordinal string equality, so a null authority returns
        /// false.
        /// </summary>
        public static bool isExternalStorageDocument(Android.Net.Uri uri)
        {
            return "com.android.externalstorage.documents".Equals(uri.Authority);
        }

        public static bool isDownloadsDocument(Android.Net.Uri uri)
        {
            return "com.android.providers.downloads.documents".Equals(uri.Authority);
        }

        public static bool isMediaDocument(Android.Net.Uri uri)
        {
            return "com.android.providers.media.documents".Equals(uri.Authority);
        }

        public static bool isGooglePhotosUri(Android.Net.Uri uri)
        {
            return "com.google.android.apps.photos.content".Equals(uri.Authority);
        }

        private void SetSubsribe()
        {
            // Reached from the view model's OnDevices event, so every device update rebuilds the
            // whole tab set.
            InitTabs();
        }

        public override void ShowSpinner()
        {
            // Shows the no-internet state together with the spinner. HideSpinner clears both.
            base.ShowSpinner();

            ViewModel.ShowNoInternet();
        }

        public override void HideSpinner()
        {
            base.HideSpinner();
            ViewModel.HideNoInternet();
        }

        /// <summary>
        /// Exported to Java so the method can be called by name from Java-side code such as layout
        /// click attributes. Index 0 selects the first tab and 1 the archived tab. Other values do
        /// nothing.
        /// </summary>
        [Android.Runtime.Preserve, Java.Interop.Export()]
        public void InvokeTapItem(int index)
        {
            switch (index)
            {
                case 0:
                    tabHost.SetCurrentTabByTag(TAB_MONITORED);
                    break;
                case 1:
                    tabHost.SetCurrentTabByTag(TAB_ARCHIVED);
                    break;
            }
        }

        /// <summary>
        /// Holds the view model but reacts to no tab change. InitTabs installs it and later
        /// replaces it with MyOnTabChangeListener.
        /// </summary>
        private class ChangeListener : Java.Lang.Object, TabHost.IOnTabChangeListener
        {
            private IotDevicesViewModel _vm;

            public ChangeListener(IotDevicesViewModel vm)
            {
                _vm = vm;
            }

            public void OnTabChanged(string tabId)
            {
            }
        }
    }
}
