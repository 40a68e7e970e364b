/*
 * Listens for tab switches in a TabHost. When the Bandwidth tab is chosen while the given
 * activity's recycler view is visible, it hides the activity's open button and empty-list label.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Object = Java.Lang.Object;

namespace AlreRia.Droid.Views
{

    public class MyOnTabChangeListener : Object, TabHost.IOnTabChangeListener
	{
        private Activity _activity;
        public MyOnTabChangeListener(Activity activity)
        {
            _activity = activity;
        }
        public void OnTabChanged(string tabId)
        {
            {
                var recyclerView = _activity.FindViewById<RecyclerView>(Resource.Id.recyclerView);
                // The match is on the exact tab id string. Any other tab leaves these views
                // unchanged.
                if (tabId == "Bandwidth" && recyclerView.Visibility == ViewStates.Visible)
                {
                    _activity.FindViewById<Button>(Resource.Id.bOpen).Visibility = ViewStates.Gone;

                    _activity.FindViewById<TextView>(Resource.Id.list_empty).Visibility = ViewStates.Gone;
                }
            }
        }
    }
}
