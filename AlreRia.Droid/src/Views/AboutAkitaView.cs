/*
 * Builds a portrait About screen for AboutAkitaViewModel. It loads the about layout, uses the
 * layout's toolbar as the action bar with Up enabled, and sets the title from a string resource.
 */
using Android.App;
using Android.Content.PM;
using Android.Widget;
using Android.Graphics;
using AlreRia.Core.ViewModels;

namespace AlreRia.Droid.Views
{
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait, Label = "")]
    public class AboutAkitaView : BaseView<AboutAkitaViewModel>
    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentViewBase(Resource.Layout.AboutAkitaView, "About Akita", false, true);

            var toolbar = (Toolbar)FindViewById(Resource.Id.toolbar);
            SetActionBar(toolbar);
            // The action bar's home button gives Up navigation, so the layout's own back image at
            // ivBack is hidden further down.
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            FindViewById<TextView>(Resource.Id.tv_title).Text = Resources.GetString(Resource.String.aboutak_title);
            FindViewById<TextView>(Resource.Id.tv_title).SetTypeface(null, TypefaceStyle.Normal);
            FindViewById<ImageView>(Resource.Id.ivBack).Visibility = Android.Views.ViewStates.Gone;
        }
    }
}
