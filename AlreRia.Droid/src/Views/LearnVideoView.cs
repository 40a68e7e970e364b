/*
 * Plays an embedded YouTube video in a WebView. The activity hides its action bar, ignores the
 * back button and moves on only through the skip button, which runs the view model's NextCommand.
 * OnCreate first computes a 16:9 video size from the display. FnPlayInWebView then fills an HTML
 * iframe template with that size and a fixed embed URL and loads it.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AlreRia.Core;
using AlreRia.Core.ViewModels;
using AlreRia.Droid.Views;
using static Android.Views.ViewGroup;
using Activity = Android.App.Activity;

namespace AlreRia.Droid.Views
{
    [Activity(Label = "LearnVideoView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class LearnVideoView : BaseView<LearnVideoViewModel>
    { 
        private WebView _myWebView;
        int intDisplayWidth;
        int intDisplayHeight;
        private double videoWidth;
        private double videoHeight;

        /// <summary>
        /// Template whose 640 and 360 sizes and strUrl placeholder are replaced by FnPlayInWebView
        /// before loading.
        /// </summary>
        const string html = @"<html><body align='center'><iframe src=""strUrl"" frameBorder=""0"" scrolling=""no"" width=""640"" height=""360""></iframe></body></html>";
        protected override void OnCreate(Bundle savedInstanceState)
        {
#pragma warning disable CS0618 
            base.OnCreate(savedInstanceState);
            SetContentViewBase(Resource.Layout.VideoView, "REGISTRATION COMPLETED", false, true);
            var skipButton = FindViewById<Button>(Resource.Id.skipStepButton);
            skipButton.Click += ClickNext;
            var tvWifi = FindViewById<TextView>(Resource.Id.tvWifi);
            tvWifi.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
            // Subscribes the base view's CloseModel to the app-wide CloseApp event.
            Constants.CloseApp += CloseModel;

            ActionBar.Hide();
            _myWebView = (WebView)FindViewById(Resource.Id.webView1);
            _myWebView.SetBackgroundColor(Color.Transparent);

            DisplayMetrics displayInfo = Resources.DisplayMetrics;
            // Must run before FnPlayInWebView, which reads videoWidth and videoHeight.
            initVideoSize();


            intDisplayWidth = FnConvertPixelsToDp(displayInfo.WidthPixels) + 200;
            intDisplayHeight = FnConvertPixelsToDp(displayInfo.HeightPixels)/2;

            
            FnPlayInWebView();
        }

        private void initVideoSize()
        {
            // Screen width minus 100 dp converted to pixels. For example, 1080 px at density 3
            // gives 1080 - 300 = 780, and the 9/16 ratio then gives a height of 438.75.
            videoWidth = Resources.DisplayMetrics.WidthPixels - 100 * Resources.DisplayMetrics.Density;
            videoHeight = videoWidth * (9.0 / 16.0);
        }

        private void ClickNext(object sender, EventArgs e)
        {
            ViewModel.NextCommand.Execute("");
        }

        /// <summary>
        /// Left empty and without the base call, so the back button does nothing on this screen.
        /// </summary>
        public override void OnBackPressed()
        {
        }

        private int FnConvertPixelsToDp(float pixelValue)
        {
            // Divides by density and truncates, e.g. 1080 px at density 3 becomes 360 dp.
            var dp = (int)((pixelValue) / Resources.DisplayMetrics.Density);
            return dp;
        }

        string FnGetVideoID(string strVideoURL)
        {
            // Captures the id that follows youtu.be/, or youtube.com/ with v= or /v/. For
            // instance, youtu.be/abc123 yields abc123, and a URL with no match returns null.
            string pattern = @"youtu(?:\.be|be\.com)/(?:.*v(?:/|=)|(?:.*/)?)([a-zA-Z0-9-_]+)";
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(pattern);

            System.Text.RegularExpressions.Match match = regex.Match(strVideoURL);
            if (!match.Success) return null;
            var videoId = match.Groups[1].Value;
            return videoId;
        }
        private void FnPlayInWebView()
        {
            // The sizes are swapped to named placeholders before the URL is inserted, so any
            // digits inside the URL are not touched by the numeric replacement.
            var htmlTemplate = html.Replace("640", "videoWidth").Replace("360", "videoHeight");
            string strUrl = "http://youtube.com/embed/Gl2sy4QXa-M";

            var pageHtml = htmlTemplate.Replace("strUrl", strUrl).Replace("videoWidth", videoWidth.ToString()).Replace("videoHeight", videoHeight.ToString());
            // JavaScript and a WebChromeClient let the embedded player's script run, and setting
            // MediaPlaybackRequiresUserGesture to false lets playback start without a tap.
            _myWebView.Settings.JavaScriptEnabled = true;
            _myWebView.SetWebChromeClient(new WebChromeClient());
            _myWebView.Settings.DefaultZoom = WebSettings.ZoomDensity.Medium;
            _myWebView.Settings.UseWideViewPort = true;
            _myWebView.Settings.LoadWithOverviewMode = true;
            _myWebView.Settings.JavaScriptCanOpenWindowsAutomatically = true;
            _myWebView.Settings.DomStorageEnabled = true;
            _myWebView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);
            _myWebView.Settings.BuiltInZoomControls = false;
            _myWebView.Settings.MediaPlaybackRequiresUserGesture = false;
            _myWebView.Settings.JavaScriptCanOpenWindowsAutomatically = true;
            _myWebView.Settings.AllowFileAccess = true;
            _myWebView.Settings.SetPluginState(WebSettings.PluginState.On);


            // The generated page is passed in as a string with no base URL, so the iframe fetches
            // all video content itself.
            _myWebView.LoadData(pageHtml, "text/html", "UTF-8");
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
