/*
 * Shows the Akita track list screen and subscribes CloseModel to the shared Constants.CloseApp
 * event. A progress bar stays visible until the view model raises OnDataReceived. Hide then
 * removes the progress bar and shows a no-data label only when the list is empty.
 */
using Android.App;
using Android.Content.PM;
using Android.Support.V7.Widget;
using Android.Widget;
using AlreRia.Core;
using AlreRia.Core.ViewModels;

namespace AlreRia.Droid.Views
{
    [Activity(Label = "", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AkitaTrackView :
        BaseView<AkitaTrackViewModel>
    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentViewBase(Resource.Layout.AkitaTrackView, "Akita track");
            Constants.CloseApp += CloseModel;

            Android.Widget.Toolbar toolbar = (Android.Widget.Toolbar)FindViewById(Resource.Id.main_toolbar);

            SetActionBar(toolbar);

            ActionBar.SetDisplayHomeAsUpEnabled(true);

            FindViewById<TextView>(Resource.Id.Trademark).Text = "Akita track";
            FindViewById<TextView>(Resource.Id.Trademark).SetTypeface(null, Android.Graphics.TypefaceStyle.Normal);

            // The manual refresh image is hidden, so this screen shows only the progress bar while
            // it loads.
            FindViewById<ImageView>(Resource.Id.SpinnerImage).Visibility = Android.Views.ViewStates.Gone;

            FindViewById<ProgressBar>(Resource.Id.spinnerReceiver).Visibility = Android.Views.ViewStates.Visible;
            ViewModel.OnDataReceived += Hide;
        }

        void Hide()
        {
            FindViewById<ProgressBar>(Resource.Id.spinnerReceiver).Visibility = Android.Views.ViewStates.Gone;
            // A null array and an empty array are treated alike: both show the no-data label.
            if (ViewModel.AkitaTrackListItems == null || ViewModel.AkitaTrackListItems.Length == 0)
            {
                FindViewById<TextView>(Resource.Id.NoData).Visibility = Android.Views.ViewStates.Visible;
            }
            else
            {
                FindViewById<TextView>(Resource.Id.NoData).Visibility = Android.Views.ViewStates.Gone;
            }

        }
    }
}
