/*
 * Activity that lists risk alerts in tabs: active, ignored, and archived for admin users only.
 * OnCreate subscribes to view model events. OnRisks and the archive, ignore, restore and solve
 * events all go to SetSubsribe. The first time, SetSubsribe builds the list adapters and the tabs.
 * After that it only gives the active adapter the new collection. Choosing a tab switches which
 * list is visible, and the show button asks the view model for that tab's alerts, which come back
 * through SetOtherTabTitle. Scrolling the active list records how far the user has seen, and that
 * count is passed to the view model when the activity stops. Buying the full plan runs an in-app
 * billing purchase and reports the result.
 */
using System;
using System.Linq;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using AlreRia.Core;
using AlreRia.Core.Models;
using AlreRia.Core.ViewModels;
using AlreRia.Droid.Services;
using static Android.Resource.Animation;
using FragmentManager = Android.Support.V4.App.FragmentManager;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.Util;
using Java.Util;
using AlreRia.Droid;
using Mixpanel.Android.MpMetrics;
using MvvmCross.Core.ViewModels;
using Org.Json;
using Plugin.CurrentActivity;
using Java.Interop;

namespace AlreRia.Droid.Views
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/AppTheme")]
    public class RisksView : BaseView<RisksViewModel>
    {
        /// <summary>
        /// Compared with ViewModel.AlertsRole; only a match adds the archived tab, scroll tracking
        /// for the ignored list and an adapter for the second list.
        /// </summary>
        private readonly string ALERT_ROLE_ADMIN = "admin";

        /// <summary>
        /// Tab captions are loaded from resources in OnCreate; CreateNewTab and SetOtherTabTitle
        /// build or match tab text from them, so they must be set before any tab exists.
        /// </summary>
        private string SYSTEM_TAB;
        private string ACTIVE_TAB;
        private string IGNORED_TAB;
        private string ARCHIVED_TAB;

        private bool _isIgnore = true;
        private TabHost tabHost;
        private MixpanelAPI _mixpanel;
        /// <summary>
        /// Holds one past the furthest row index seen in the active list; the value is passed by
        /// ref to the adapter that is built for it.
        /// </summary>
        private int _endActive; // from bottom
        private int _endIgnore; // from bottom
        private int _endArchive; // from bottom
        private int _endService; // from bottom
        private ListView _listViewActive;
        private ListView _listViewIgnore;
        private ListView _listViewArchive;
        private ListView _listViewService;
        private string _tabBeforeRefresh;
        private bool _isRefresh = false;

        private Android.Support.Design.Widget.TabLayout _tabLayout;
        private Android.Support.V4.View.ViewPager viewpager;
        /// <summary>
        /// Replaced with a new adapter each time SetOtherTabTitle fills the ignored or archived
        /// tab.
        /// </summary>
        private RisksAdapter _otherTabAdapter;
        /// <summary>
        /// Built once by SetSubsribe; while it is non-null, later calls only swap its collection.
        /// </summary>
        private RisksAdapter _activeAdapter;

        /// <summary>
        /// Updated by tab selection, refresh and rescan; it decides which alerts ShowClick requests
        /// and which tab SetOtherTabTitle fills.
        /// </summary>
        private int _curTabIndex; // use when Refresh

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _mixpanel = DAL.Mixpanel;
            
            SYSTEM_TAB = Resources.GetString(Resource.String.system_message);
            ACTIVE_TAB = Resources.GetString(Resource.String.active);
            ARCHIVED_TAB = Resources.GetString(Resource.String.archived);
            IGNORED_TAB = Resources.GetString(Resource.String.ignore);

            SetContentViewBase(Resource.Layout.RiskLayout, "Risks", false, true);
            // The view model raises this with a plan name; BuySubscription acts only on "Full".
            ViewModel.BySubscription += BuySubscription;

            //обработка actionbar
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetActionBar(toolbar);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            FindViewById<TextView>(Resource.Id.titleText).Text = Resources.GetString(Resource.String.RiskScreen);
            FindViewById<TextView>(Resource.Id.titleText).SetTypeface(null, TypefaceStyle.Normal);
            FindViewById<ImageView>(Resource.Id.refresh_icon).Click += RefreshClick;
            FindViewById<ImageView>(Resource.Id.rescan_icon).Click += RescanClick;
            FindViewById<Button>(Resource.Id.btnArchive).Click += ShowClick;

            // Every alert-state change rebuilds the lists through the same SetSubsribe path as the
            // first load.
            ViewModel.OnRisks += SetSubsribe;
            ViewModel.OnArchive += ChangeStateClicked;
            ViewModel.OnIgnored += ChangeStateClicked;
            ViewModel.OnRestored += ChangeStateClicked;
            ViewModel.OnSolved += ChangeStateClicked;
            ViewModel.ShowSpinner += ShowLoading;
            ViewModel.ShowPanel += ShowPanel;
            // Raised when the alerts for the ignored or archived tab arrive after ShowClick.
            ViewModel.OnGetIgnoredCollection += SetOtherTabTitle;
            ViewModel.OnRescan += SetEmptyMessage;

            // The rescan icon is offered only when the account allows rescans.
            if (!ViewModel.AccountInfoData.AllowRescan)
            {
                FindViewById<ImageView>(Resource.Id.rescan_icon).Visibility = ViewStates.Gone;
            }
            else
            {
                FindViewById<ImageView>(Resource.Id.rescan_icon).Visibility = ViewStates.Visible;
            }
           
            // Calls the base method directly, so the override's ShowNoInternet call on the view
            // model is skipped during the first load.
            base.ShowSpinner();
            // Registers this activity as current, so plugins that read the current activity see
            // this screen, including the billing calls in Purchase.
            CrossCurrentActivity.Current.Activity = this;

            InitListView();
            _tabLayout = FindViewById<Android.Support.Design.Widget.TabLayout>(Resource.Id.tabLayout);
            // TabSelected fires only when the selection changes, so tab 0 gets its initial state
            // elsewhere.
            _tabLayout.TabSelected += SelectTab;

        }

        /// <summary>
        /// Only a started rescan changes the empty-list text; it is posted to the UI thread
        /// whatever thread raises OnRescan.
        /// </summary>
        private void SetEmptyMessage(Boolean rescanStarted)
        {
            if (rescanStarted)
            {
                RunOnUiThread(() =>
                {
                    FindViewById<TextView>(Resource.Id.txtNoRiskView).Text = Resources.GetString(Resource.String.noRiskScanMessage);
                });
            }
        }

        /// <summary>
        /// The button is shown only on tabs 1 and 2; the view model's reply arrives through
        /// OnGetIgnoredCollection.
        /// </summary>
        private void ShowClick(object sender, EventArgs e)
        {
           
            ViewModel.GetOtherAlerts(_curTabIndex);
        }


        private void ShowPanel()
        {
            SetStatusPanel(true);
        }

        /// <summary>
        /// Hides the tab strip while the rescan runs; ShowPanel or SetSubsribe shows it again. The
        /// current tab is kept in _curTabIndex.
        /// </summary>
        private void RescanClick(object sender, EventArgs e)
        {
            ViewModel.PrepareRescan();
            SetStatusPanel(false);
            _curTabIndex = _tabLayout.SelectedTabPosition;
            _isRefresh = true;
        }

        private void SelectTab(object sender, Android.Support.Design.Widget.TabLayout.TabSelectedEventArgs e)
        {
            Android.Support.Design.Widget.TabLayout.Tab tab = e.Tab;
            var position = tab.Position;

            SetListState(position);
        }

        /// <summary>
        /// Hides all four lists first, then shows what fits the tab. Tabs 1 and 2 show no list
        /// here: only the show button and a message, until SetOtherTabTitle fills a list.
        /// </summary>
        private void SetListState(int pos)
        {
            _curTabIndex = pos;
            FindViewById<ListView>(Resource.Id.first_list).Visibility = ViewStates.Gone;
            FindViewById<ListView>(Resource.Id.second_list).Visibility = ViewStates.Gone;
            FindViewById<ListView>(Resource.Id.third_list).Visibility = ViewStates.Gone;
            FindViewById<ListView>(Resource.Id.service_list).Visibility = ViewStates.Gone;

            switch (pos)
            {
                case 0:
                    FindViewById<ListView>(Resource.Id.first_list).Visibility = ViewStates.Visible;
                    FindViewById<Button>(Resource.Id.btnArchive).Visibility = ViewStates.Gone;
                    // The "no risk" text shows when the active collection is null or empty.
                    if (ViewModel.AlertsCollectionActive != null && ViewModel.AlertsCollectionActive.Count > 0)
                    {
                        FindViewById<TextView>(Resource.Id.txtNoRiskView).Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        FindViewById<TextView>(Resource.Id.txtNoRiskView).Visibility = ViewStates.Visible;
                        FindViewById<TextView>(Resource.Id.txtNoRiskView).Text = Resources.GetString(Resource.String.NoRiskDetected);
                    }
                    break;
                case 1:
                    FindViewById<Button>(Resource.Id.btnArchive).Visibility = ViewStates.Visible;
                    FindViewById<TextView>(Resource.Id.txtNoRiskView).Visibility = ViewStates.Visible;
                    FindViewById<TextView>(Resource.Id.txtNoRiskView).Text = Resources.GetString(Resource.String.noRiskMessage);
                    break;
                case 2:
                    FindViewById<Button>(Resource.Id.btnArchive).Visibility = ViewStates.Visible;
                    FindViewById<TextView>(Resource.Id.txtNoRiskView).Visibility = ViewStates.Visible;
                    FindViewById<TextView>(Resource.Id.txtNoRiskView).Text = Resources.GetString(Resource.String.noRiskMessage);
                    break;
                case 3:
                    FindViewById<ListView>(Resource.Id.service_list).Visibility = ViewStates.Visible;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Type 1 counts as a like and any other value as a dislike. For example, type 1 with id
        /// "7" sends the property "Alert FAQ 7" = "Like". A null id sends nothing to analytics or
        /// to the view model.
        /// </summary>
        public void SendLikeDislike(int type, string id)
        {
            if (id != null)
            {
                JSONObject props = new JSONObject();

                string like = "Like";
                string dislike = "Dislike";
                
                props.Put("Alert FAQ " + id , type == 1 ? like : dislike);
                // Tracking is skipped when DAL.Mixpanel was null; the view model call still runs.
                _mixpanel?.Track("RiskView", props);
            
                 ViewModel.SendLikeDislike(type, id);
            }
        }

        
        /// <summary>
        /// Any plan name other than "Full" is ignored.
        /// </summary>
        private void BuySubscription(string plan)
        {
            if (plan == "Full")
            {
                Purchase("com.alreria.mob.one_time");
            }
        }

        
        private void ChangeStateClicked()
        {
            SetSubsribe();
        }


        /// <summary>
        /// Toggles each child view of the tab layout, not the layout itself, so the strip's space
        /// and its tabs stay in place.
        /// </summary>
        private void SetStatusPanel(bool visible)
        {
            for (int i = 0; i < _tabLayout.ChildCount; i++)
            {
                if (visible)
                    _tabLayout.GetChildAt(i).Visibility = ViewStates.Visible;
                else
                    _tabLayout.GetChildAt(i).Visibility = ViewStates.Gone;
            }
        }

        private void RefreshClick(object sender, EventArgs e)
        {
            // Ignored while the view model is loading, so repeated taps don't start overlapping
            // reloads.
            if (!ViewModel.IsLoading)
            {
                base.ShowSpinner();

                SetStatusPanel(false);

                _curTabIndex = _tabLayout.SelectedTabPosition;
                _isRefresh = true;
                // Reloads through the view model after the tab strip is hidden and the current tab
                // is saved.
                ViewModel.Start();
            }
        }

        /// <summary>
        /// Only the active list's scrolls are counted by ListView_Scroll; the handlers on the other
        /// lists fall through its default case.
        /// </summary>
        private void InitListView()
        {
            _listViewActive = FindViewById<ListView>(Resource.Id.first_list);
            _listViewActive.Scroll += ListView_Scroll;

            _listViewArchive = FindViewById<ListView>(Resource.Id.third_list);
            _listViewArchive.Scroll += ListView_Scroll;
            
            if (ViewModel.AlertsRole == ALERT_ROLE_ADMIN)
            {
                _listViewIgnore = FindViewById<ListView>(Resource.Id.second_list);
                _listViewIgnore.Scroll += ListView_Scroll;
            }
        }

        private void selectTabIndex(int index)
        {
            var handler = new Handler();
            Action action = () =>
            {
                _tabLayout.SetScrollPosition(index, 0, true);
            };
            handler.PostDelayed(action, 100);
        }


        private void SetOtherTabTitle()
        {


            // No tabs exist before SetSubsribe has run InitTabs, so there is no caption to set;
            // the strip is only made visible again.
            if (_tabLayout.TabCount == 0)
            {
                
                RunOnUiThread(() =>
                {
                   
                    SetStatusPanel(true);
                });
                return;
            }
                
            var subscribeStatus = false;
            // Stays -1 here, unlike SetSubsribe, which reads the plan from the subscription.
            var subscriptionPlanId = -1;

            // Counts as subscribed only when the account data, provider id and provider setup are
            // all non-null.
            if (ViewModel.AccountInfoData != null &&
                ViewModel.AccountInfoData.ServiceProviderId != null &&
                ViewModel.AccountInfoData.ServiceProviderSetuped != null)
                subscribeStatus = true;
            
            var tab = _tabLayout.GetTabAt(_curTabIndex);
            
            // Tabs 0 and 3 fill nothing; only the button and the empty text below are hidden.
            switch (_curTabIndex)
            {
               
                case 1:
                    RunOnUiThread(() =>
                    {
                        // A count of zero is shown as "-". Three ignored alerts give the caption
                        // IGNORED_TAB followed by " (3)".
                        tab.SetText(IGNORED_TAB + " (" +
                                    (ViewModel.AlertsCollectionIgnore.Count > 0
                                        ? ViewModel.AlertsCollectionIgnore.Count.ToString()
                                        : "-") + ")");
                        var listViewThird = FindViewById<ListView>(Resource.Id.third_list);

                        // Binds the ignored collection into the list with id third_list.
                        _otherTabAdapter = new RisksAdapter(this, ViewModel.AlertsCollectionIgnore, subscribeStatus, ref _endArchive,
                            subscriptionPlanId, ViewModel.ShowAlertDialogCommand, true);
                        listViewThird.Adapter = _otherTabAdapter;

                        SetStatusPanel(true);
                        FindViewById<ListView>(Resource.Id.third_list).Visibility = ViewStates.Visible;
                    });
                    break;
                case 2:
                    RunOnUiThread(() =>
                    {
                        tab.SetText(ARCHIVED_TAB+ " (" +
                                    (ViewModel.AlertsCollectionArchive.Count > 0
                                        ? ViewModel.AlertsCollectionArchive.Count.ToString()
                                        : "-") + ")");
                        var listViewService = FindViewById<ListView>(Resource.Id.service_list);

                        // Binds the archived collection into the list with id service_list.
                        _otherTabAdapter = new RisksAdapter(this, ViewModel.AlertsCollectionArchive,
                            subscribeStatus, ref _endArchive, subscriptionPlanId,
                            ViewModel.ShowAlertDialogCommand, true);
                        listViewService.Adapter = _otherTabAdapter;

                        SetStatusPanel(true);
                        FindViewById<ListView>(Resource.Id.service_list).Visibility = ViewStates.Visible;
                    });
                    break;
            }

            // Posted after the tab actions above, so on the UI thread it runs after them.
            RunOnUiThread(() =>
            {
                FindViewById<Button>(Resource.Id.btnArchive).Visibility = ViewStates.Gone;
                FindViewById<TextView>(Resource.Id.txtNoRiskView).Visibility = ViewStates.Gone;
            });
        }



        private void ListView_Scroll(object sender, AbsListView.ScrollEventArgs e)
        {

            var listView = sender as ListView;
            var id = listView.Id;
            switch (id)
            {
                case Resource.Id.first_list:
                    // Only increases. If the last visible position is 9, the value becomes 10, and
                    // scrolling back up leaves it at 10.
                    if (_endActive < listView.LastVisiblePosition + 1)
                    {
                         _endActive = listView.LastVisiblePosition + 1;
                    }
                    break;
                default:
                    break;
            }
        }

        protected override void OnStop()
        {
            base.OnStop();

            // The furthest-seen count is stored in Endpoints before SendSeen is called.
            ViewModel.Endpoints.EndActive = _endActive;

            ViewModel.SendSeen();
        }

        /// <summary>
        /// Active-style names get a count suffix. A null count gives ACTIVE_TAB followed by " ()",
        /// because a null int? joins the string as empty text. Names containing the ignored or
        /// archived caption get no suffix.
        /// </summary>
        private void CreateNewTab(string name, int? indicatorCounter)
        {
            
            Android.Support.Design.Widget.TabLayout.Tab newTab = _tabLayout.NewTab();
            if (!name.Contains(IGNORED_TAB) && !name.Contains(ARCHIVED_TAB))
                newTab.SetText( name + " (" + indicatorCounter + ")");
            else
                newTab.SetText(name);
            _tabLayout.AddTab(newTab);
        }

        /// <summary>
        /// The order of creation sets the positions 0, 1 and 2 that SetListState and
        /// SetOtherTabTitle switch on. The archived tab exists only for admins.
        /// </summary>
        private void InitTabs()
        {
            
            CreateNewTab(ACTIVE_TAB, ViewModel.AlertsCollectionActive?.Count);

            CreateNewTab(IGNORED_TAB, ViewModel.AlertsCollectionIgnore?.Count);

            if (ViewModel.AlertsRole != null && ViewModel.AlertsRole == ALERT_ROLE_ADMIN)
            {
                CreateNewTab(ARCHIVED_TAB, ViewModel.AlertsCollectionArchive?.Count);
            }
        }

        /// <summary>
        /// Runs in full only the first time. Once _activeAdapter exists, it just gives the adapter
        /// the new active collection, refreshes it on the UI thread and shows the tab strip.
        /// </summary>
        private void SetSubsribe()
        {
            if(_activeAdapter != null)
            {
                _activeAdapter.AlertsCollection = ViewModel.AlertsCollectionActive;

                 RunOnUiThread(() => {
                    _activeAdapter.NotifyDataSetChanged();
                    ShowPanel();
                });
                
                return;
            }
            
            var subscribeStatus = false;
            int subscriptionPlanId = -1;

            if (ViewModel.AccountInfoData != null &&
                ViewModel.AccountInfoData.ServiceProviderId != null &&
                ViewModel.AccountInfoData.ServiceProviderSetuped != null)
                subscribeStatus = true;
            

            var listView = FindViewById<ListView>(Resource.Id.first_list);
            var listViewArchive = FindViewById<ListView>(Resource.Id.third_list);

           
            // The plan id stays -1 when there is no subscription or plan.
            if (ViewModel.AccountInfoData.SubscriptionDto != null &&
                ViewModel.AccountInfoData.SubscriptionDto.SubscriptionPlan != null)
                subscriptionPlanId = ViewModel.AccountInfoData.SubscriptionDto.SubscriptionPlan.SubscriptionPlanId;
            

            // The ignored list gets an adapter only for admins, matching InitListView.
            if (ViewModel.AlertsRole != null && ViewModel.AlertsRole == ALERT_ROLE_ADMIN)
            {
                
                var listViewSecond = FindViewById<ListView>(Resource.Id.second_list);
                if (listViewSecond != null)
                {
                    listViewSecond.Adapter = new RisksAdapter(this,
                        ViewModel.AlertsCollectionIgnore, subscribeStatus, ref _endIgnore, subscriptionPlanId,
                        ViewModel.ShowAlertDialogCommand);
                }
            }

            if (listView != null)
            {
               
                // Creating this adapter makes every later call take the early-return path above.
                _activeAdapter = new RisksAdapter(this, ViewModel.AlertsCollectionActive,
                    subscribeStatus, ref _endActive, subscriptionPlanId,
                    ViewModel.ShowAlertDialogCommand);
               
                listView.Adapter = _activeAdapter;
            }

            RunOnUiThread(() =>
            {
                
                // Each empty label is shown when its collection is null or empty and hidden
                // otherwise; every lookup is null-checked before use.
                if (ViewModel.AlertsCollectionActive == null ||
                        ViewModel.AlertsCollectionActive.Count == 0)
                {
                    if (FindViewById<TextView>(Resource.Id.txtNoRiskView) != null)
                        FindViewById<TextView>(Resource.Id.txtNoRiskView).Visibility =
                            ViewStates.Visible;
                }
                else
                {
                    if (FindViewById<TextView>(Resource.Id.tv_risks_empty_active) != null)
                        FindViewById<TextView>(Resource.Id.tv_risks_empty_active).Visibility =
                            ViewStates.Gone;
                }

                if (ViewModel.AlertsCollectionIgnore == null ||
                    ViewModel.AlertsCollectionIgnore.Count == 0)
                {
                    if (FindViewById<TextView>(Resource.Id.tv_risks_empty_ignored) != null)
                        FindViewById<TextView>(Resource.Id.tv_risks_empty_ignored).Visibility =
                            ViewStates.Visible;
                }
                else
                {
                    if (FindViewById<TextView>(Resource.Id.tv_risks_empty_ignored) != null)
                        FindViewById<TextView>(Resource.Id.tv_risks_empty_ignored).Visibility =
                            ViewStates.Gone;
                }

                if (ViewModel.AlertsCollectionArchive == null ||
                    ViewModel.AlertsCollectionArchive.Count == 0)
                {
                    if (FindViewById<TextView>(Resource.Id.tv_risks_empty_archive) != null)
                        FindViewById<TextView>(Resource.Id.tv_risks_empty_archive).Visibility =
                            ViewStates.Visible;
                }
                else
                {
                    if (FindViewById<TextView>(Resource.Id.tv_risks_empty_archive) != null)
                        FindViewById<TextView>(Resource.Id.tv_risks_empty_archive).Visibility =
                            ViewStates.Gone;
                }

                // Tabs are created here inside the first-build path only, so repeated events do
                // not add duplicate tabs.
                InitTabs();
                Constants.RiskItem = -1;
                // The custom spinner is hidden only when the layout has a spinner view.
                if (FindViewById<ProgressBar>(Resource.Id.spinner) != null) HideCustomSpinner();

            });
        }
        
        /// <summary>
        /// Async void, so any failure is swallowed by the catch, and the finally block disconnects
        /// on every path, including the early return when there is no connection. An item already
        /// owned is consumed; otherwise the product is bought. The outcome is sent to the view
        /// model.
        /// </summary>
        private async void Purchase(string productId)
        {
            try
            {
              
                var connected = await CrossInAppBilling.Current.ConnectAsync();

               
                if (!connected)
                    return;

             
                //check purchases so we don't purchase an item twice
                var purchases = await CrossInAppBilling.Current.GetPurchasesAsync(Plugin.InAppBilling.Abstractions.ItemType.InAppPurchase);
              
                // Starts as an empty purchase, so the check below simply fails when the purchase
                // list is empty.
                var purchase = new InAppBillingPurchase();

                var purchase2 = new InAppBillingPurchase();
                // Stops at the first match. If nothing matches, the last item is left in purchase,
                // which is why the product id is checked again below.
                foreach (var item in purchases)
                {
                    purchase = item;
                    if (purchase.ProductId == "com.alreria.mob.one_time")
                        break;
                }
                    
                if (!String.IsNullOrEmpty(purchase.Id) && purchase.ProductId == "com.alreria.mob.one_time")
                {
                    //Consume the purchase

                    purchase2 = await CrossInAppBilling.Current.ConsumePurchaseAsync(productId, purchase.PurchaseToken);

                }
                else
                {
                    //Purchase a product
                    purchase2 = await CrossInAppBilling.Current.PurchaseAsync(productId, Plugin.InAppBilling.Abstractions.ItemType.InAppPurchase, "apppayload");
                }
                

                // Nothing is reported when the billing call returns null.
                if(purchase2 != null) {

                    string purchasedID = purchase2.Id;
                    string token = purchase2.PurchaseToken;
                    var purchaseState = purchase2.State;
                    
                    bool paid = false;
                    // Only the Purchased state counts as paid; any other state is still reported,
                    // with paid false.
                    if(purchaseState == Plugin.InAppBilling.Abstractions.PurchaseState.Purchased)
                        paid = true;


                    ViewModel.SendSubscription("one_time", token, "Google", paid);

                };

            }
            catch(Exception)
            {
                
                return;
            }
            finally
            {
                await CrossInAppBilling.Current.DisconnectAsync();
            }

        }

        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Forwards the result to the billing plugin, which finishes the purchase flow started
            // by PurchaseAsync.
            InAppBillingImplementation.HandleActivityResult(requestCode, resultCode, data);
        }


        /// <summary>
        /// Also asks the view model to show its no-internet state; HideSpinner reverses both.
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

        /// <summary>
        /// Export makes this callable from Java under the given name, and Preserve keeps the linker
        /// from removing it. An index from 0 to 3 selects that tab if it exists; any other index
        /// does nothing.
        /// </summary>
        [Preserve, Export("InvokeTapItem")]
        public void InvokeTapItem(int index)
        {
            
            switch (index)
            {
                case 0:
                    _tabLayout.GetTabAt(0)?.Select();
                    break;
                case 1:
                    _tabLayout.GetTabAt(1)?.Select();
                    break;
                case 2:
                    _tabLayout.GetTabAt(2)?.Select();
                    break;
                case 3:
                    _tabLayout.GetTabAt(3)?.Select();
                    break;
                default:
                    break;
            }

        }

    }
}
