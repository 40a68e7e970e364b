/*
 * Final step of adding an Akita, with no action bar. The Continue button hands control to the view
 * model, and the global CloseApp event finishes the screen.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using AlreRia.Core;
using AlreRia.Core.ViewModels;

namespace AlreRia.Droid.Views
{
    /// <summary>
    /// Shows the connected Akita's serial number; Continue leads on to the home screen.
    /// </summary>
    [Activity(Label = "DeviceConnectedView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class DeviceConnectedView : BaseView<DeviceConnectedViewModel>
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentViewBase(Resource.Layout.DeviceConnectedView, "Connected");
            ActionBar.Hide();
            FindViewById<Button>(Resource.Id.btnContinue).Click += (sender, e) => ViewModel.Continue();
            // Subscribes so that a global CloseApp also finishes this screen.
            Constants.CloseApp += CloseModel;
        }
    }
}
