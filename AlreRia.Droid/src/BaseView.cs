/*
 * Base activity for the app's screens. One connection monitor is shared by every screen. Each
 * screen hooks its spinner to the monitor's connect and disconnect events while it lives. All
 * spinner changes go through SetSpinner, which posts to the UI thread. SetContentViewBase must run
 * before the spinner calls do anything, because the spinner only exists once the loader layout has
 * been added.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AlreRia.Core;
using MvvmCross.Droid.Views;

namespace AlreRia.Droid
{
    /// <summary>
    /// Base of the app's screens: sets the screen's layout with the loader over it, and shows the
    /// spinner while the connection is lost.
    /// </summary>
    public abstract class BaseView<T> : MvxActivity<T> where T : class
    {
        /// <summary>
        /// Static, so every open screen listens to the same monitor; OnDestroy removes the handlers
        /// so a finished screen is no longer called.
        /// </summary>
        private static readonly ConnectionStatus _connectionStatus = new ConnectionStatus();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            _connectionStatus.Connected += OnConnected;
            _connectionStatus.Disconected += OnDisconnected;
        }

        protected override void OnDestroy()
        {
            _connectionStatus.Connected -= OnConnected;
            _connectionStatus.Disconected -= OnDisconnected;
            base.OnDestroy();
        }

        /// <summary>
        /// The loader layout holds the spinner; it stays hidden unless showSpinner is set.
        /// </summary>
        public void SetContentViewBase(int layoutResId, string title = "", bool showSpinner = false, bool hasToolbar = false)
        {
            SetContentView(layoutResId);
            Title = title;
            // Added on top of the screen's own layout and sized to fill it, so the spinner
            // overlays the content instead of replacing it.
            AddContentView(LayoutInflater.From(this).Inflate(Resource.Layout.loader, null, false),
                new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
            SetSpinner(showSpinner);
        }

        public virtual void ShowSpinner()
        {
            SetSpinner(true);
        }

        public virtual void HideSpinner()
        {
            SetSpinner(false);
        }

        public void HideCustomSpinner()
        {
            SetSpinner(false);
        }

        public void ShowLoading(bool show)
        {
            SetSpinner(show);
        }

        public void CloseModel()
        {
            Finish();
        }

        private void OnConnected()
        {
            RunOnUiThread(HideSpinner);
        }

        private void OnDisconnected()
        {
            RunOnUiThread(ShowSpinner);
        }

        private void SetSpinner(bool show)
        {
            // Posted to the UI thread because connection events and view-model callbacks may
            // arrive on other threads.
            RunOnUiThread(() =>
            {
                var spinner = FindViewById<ProgressBar>(Resource.Id.spinner);
                // Before SetContentViewBase has added the loader there is no spinner, and the call
                // has no effect.
                if (spinner != null)
                {
                    spinner.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
                }
            });
        }
    }
}
