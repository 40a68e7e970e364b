/*
 * Acts as the launcher activity and shows the splash layout while MvvmCross setup runs. NoHistory
 * keeps it off the back stack, so pressing back never returns to it.
 */
using Android.App;
using Android.Content.PM;
using MvvmCross.Droid.Views;

namespace AlreRia.Droid
{
    [Activity(Label = "Akita", MainLauncher = true, Icon = "@drawable/icon", Theme = "@android:style/Theme.NoTitleBar", NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashScreen : MvxSplashScreenActivity
    {
        public SplashScreen() : base(Resource.Layout.SplashScreen)
        {
        }
    }
}
