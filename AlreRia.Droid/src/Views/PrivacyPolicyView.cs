/*
 * Displays one of four pieces of content, chosen by the view model's TypeWeb value. The privacy
 * policy or the licence terms load from the web into a web view, while the two "learn more" cases
 * hide the web view and reveal a local layout. The toolbar has up navigation and no refresh icon,
 * and its title matches the chosen content. All of this happens once in OnCreate, and nothing on
 * the screen changes after the activity is built.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AlreRia.Core.ViewModels;
using System;
using System.Text;

namespace AlreRia.Droid.Views
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/AppTheme")]
    public class PrivacyPolicyView : BaseView<PrivacyPolicyViewModel>
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
#pragma warning disable CS0618 
            base.OnCreate(savedInstanceState);
            SetContentViewBase(Resource.Layout.PrivacyPolicyView, "Privacy policy", false, true);

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetActionBar(toolbar);
            ActionBar.SetDisplayHomeAsUpEnabled(true); 
                        
            // The terms layout is revealed only for LearnMoreST and the bottom layout only for
            // LearnMoreFL.
            var termLayout = FindViewById<LinearLayout>(Resource.Id.termsLayout);
            var locationLayout = FindViewById<LinearLayout>(Resource.Id.bottomLayout);

            // Only the text is swapped per case below; the typeface is fixed once.
            var toolbarTitle = FindViewById<TextView>(Resource.Id.toolbar_title);

            FindViewById<TextView>(Resource.Id.toolbar_title).SetTypeface(null, TypefaceStyle.Normal);

            // The shared toolbar's refresh icon has no use here; Gone also removes the space it
            // would take.
            FindViewById<ImageView>(Resource.Id.imvRefresh).Visibility = ViewStates.Gone;

            // The web view stays visible for Privacy and EULA and is set to Gone for both
            // learn-more cases.
            var webView = FindViewById<WebView>(Resource.Id.webView);

            // TypeWeb picks the content: the two documents load in the web view, while the
            // "LearnMore" cases hide it and show a local layout instead. Any other value leaves
            // the screen with no title and no content loaded.
            switch (ViewModel.TypeWeb)
            {
                case "Privacy":
                    webView.LoadUrl("https://vendor.example/docs/policy.htm");
                    toolbarTitle.Text = Resources.GetString(Resource.String.policy_title);
                    break;
                case "EULA":
                    webView.LoadUrl("https://vendor.example/docs/terms.htm");
                    toolbarTitle.Text = Resources.GetString(Resource.String.eula_title);
                    break;
                // Both learn-more cases use the same title string and differ only in which layout
                // they reveal.
                case "LearnMoreST":
                    toolbarTitle.Text = Resources.GetString(Resource.String.learnT);
                    termLayout.Visibility = ViewStates.Visible;
                    webView.Visibility = ViewStates.Gone;
                    break;
                case "LearnMoreFL":
                    toolbarTitle.Text = Resources.GetString(Resource.String.learnT);
                    locationLayout.Visibility = ViewStates.Visible;
                    webView.Visibility = ViewStates.Gone;
                    break;
            }
        }
    }
}
