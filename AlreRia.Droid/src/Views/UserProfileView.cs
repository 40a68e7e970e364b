/*
 * Shows the user profile screen for UserProfileViewModel and keeps a push-notification switch in
 * step with AccountInfoData.AllowNotification. OnCreate wires the view-model events, toolbar and
 * switch. OnResume reinitialises the fields and sets the switch from the model, and OnPause calls
 * SavePushState. The spinner overrides also show or hide the model's no-internet state.
 */
using Android.App;
using Android.Content.PM;
using Android.Widget;
using Android.Graphics;
using AlreRia.Core.ViewModels;
using Android.Graphics.Drawables;

namespace AlreRia.Droid.Views
{
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait, Label = "")]
    public class UserProfileView : BaseView<UserProfileViewModel>
    {
        
        /// <summary>
        /// These are kept as fields because the checked-change handler and OnResume both use them.
        /// </summary>
        Switch _switch;
        Drawable _swOn;
        Drawable _swOff;
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            
          ViewModel.ClearCach += ClearCach;
            
            SetContentViewBase(Resource.Layout.UserProfileView, "Profile", false, true);
            var toolbar = (Toolbar)FindViewById(Resource.Id.toolbar);
            SetActionBar(toolbar);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            FindViewById<TextView>(Resource.Id.tv_title).Text = Resources.GetString(Resource.String.profile_title);
            FindViewById<TextView>(Resource.Id.tv_title).SetTypeface(null, TypefaceStyle.Normal);
            FindViewById<ImageView>(Resource.Id.ivBack).Visibility = Android.Views.ViewStates.Gone;

            ViewModel.ShowSpinner += ShowLoading;
            _switch = FindViewById<Switch>(Resource.Id.pushNotifSwitch);
            _swOn = Resources.GetDrawable(Resource.Drawable.swon);
            _swOff = Resources.GetDrawable(Resource.Drawable.swoff);
            // Each toggle swaps the track image and writes the new value straight into
            // AccountInfoData. OnPause then calls SavePushState.
            _switch.CheckedChange += (object sender, CompoundButton.CheckedChangeEventArgs e) =>
            {

                if (e.IsChecked)
                {
                    _switch.TrackDrawable = _swOn;
                    ViewModel.AccountInfoData.AllowNotification = true;
                }
                else
                {
                    _switch.TrackDrawable = _swOff;
                    ViewModel.AccountInfoData.AllowNotification = false;
                }


            };

                      
        }

        private void ClearCach()
        {
        }

        protected override void OnPause() {          
            base.OnPause();
            ViewModel.SavePushState();
        }

        protected override async void OnResume()
        {
            base.OnResume();
            var viewModel = (UserProfileViewModel)DataContext;
            viewModel.InitializeFields();
            // Setting Checked raises CheckedChange only when the value differs, which also updates
            // the track image. If the value is unchanged, no event fires and the track image is
            // left as it was.
            _switch.Checked = ViewModel.AccountInfoData.AllowNotification;
        }

        /// <summary>
        /// Showing the spinner also shows the view model's no-internet state, and HideSpinner
        /// reverses both.
        /// </summary>
        public override void ShowSpinner()
        {
            base.ShowSpinner();
            ViewModel.ShowNoInternet();
        }

        public override void HideSpinner()
        {
            base.HideSpinner();
            ViewModel.HideNoInternet();
        }

    }
}
