/*
 * Runs the change-password screen as a portrait Android activity over PasswordViewModel. OnCreate
 * builds the layout and toolbar, sets the header message, hides the profile image and subscribes
 * to the view model's events. When a save reports success, the keyboard is closed for all three
 * password fields and focus moves to the surrounding layout. The spinner overrides also call the
 * view model's no-internet show and hide methods.
 */
using Android.App;
using AlreRia.Core.ViewModels;
using Android.Widget;
using Android.Views.InputMethods;
using Android.Content.PM;
using Android.OS;

namespace AlreRia.Droid.Views
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/AppTheme", Label = "")]
    public class PasswordView : BaseView<PasswordViewModel>
    {
        PasswordViewModel _viewModel;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Title "Change password"; the two flags are passed to the base view's layout setup as
            // they stand.
            SetContentViewBase(Resource.Layout.PasswordView, "Change password", false, true);

            Toolbar toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetActionBar(toolbar);
            // Shows the toolbar's up arrow.
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            ViewModel.ShowSpinner += ShowLoading;

            FindViewById<TextView>(Resource.Id.txtMessage).Text = Resources.GetString(Resource.String.sssssssssssss);
            FindViewById<TextView>(Resource.Id.txtMessage).SetTypeface(null, Android.Graphics.TypefaceStyle.Normal);
            FindViewById<ImageView>(Resource.Id.imgProfile).Visibility = Android.Views.ViewStates.Gone;

            RelativeLayout scroll = FindViewById<RelativeLayout>(Resource.Id.scroll);

            EditText editTextOldPassword = FindViewById<EditText>(Resource.Id.editTextOldPassword);
            EditText editTextNewPassword = FindViewById<EditText>(Resource.Id.editTextNewPassword);
            EditText editTextConfirmPassword = FindViewById<EditText>(Resource.Id.editTextConfirmPassword);

            // The cast throws if DataContext holds anything other than a PasswordViewModel.
            _viewModel = (PasswordViewModel)DataContext;

            // A failed save (false) leaves the keyboard and focus unchanged.
            _viewModel.SavedPassword += (success) =>
            {
                if (success)
                {
                    InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(InputMethodService);
                    inputMethodManager.HideSoftInputFromWindow(editTextOldPassword.WindowToken, HideSoftInputFlags.None);
                    inputMethodManager.HideSoftInputFromWindow(editTextNewPassword.WindowToken, HideSoftInputFlags.None);
                    inputMethodManager.HideSoftInputFromWindow(editTextConfirmPassword.WindowToken, HideSoftInputFlags.None);
                    // Moves focus off the password fields onto the layout once the keyboard is
                    // closed.
                    scroll.RequestFocus();
                }
            };
        }

        void ActionDone(object sender, TextView.EditorActionEventArgs e)
        {
            e.Handled = false;
            ViewModel.SaveUserPassword();
            // Marks the editor action as consumed only after SaveUserPassword has returned.
            e.Handled = true;
        }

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
