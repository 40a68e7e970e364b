/*
 * Subscription screen. OnCreate maps the purchase buttons to product IDs, hides all but the
 * standard option, shows a spinner and asks the view model for a token. The view model's
 * OnSubscription event then triggers FillSubscription, which fills plan labels, subscription dates
 * and the current plan name. Every view change there goes through RunOnUiThread. Purcase runs the
 * billing flow: connect, buy a subscription, report the outcome with SendSubscription, then
 * disconnect. OnActivityResult passes results to the billing plugin, and OnResume starts the
 * standard purchase when a push set Constants.PushAction to 1.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AlreRia.Core;
using AlreRia.Core.Api.Models.ServiceProviders;
using AlreRia.Core.ViewModels;
using Plugin.CurrentActivity;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;

namespace AlreRia.Droid.Views
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/AppTheme")]
    public class ServiceProvidersView : BaseView<ServiceProvidersViewModel>
    {
        List<ServiceProviderModel> _serviceProviders;
        string[] _arrCountries;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentViewBase(Resource.Layout.service_provider, "Subscription", false, true);

            ViewModel.ShowSpinner += ShowLoading;
            // The billing plugin needs this to find the activity that hosts the purchase flow.
            CrossCurrentActivity.Current.Activity = this;
            FindViewById<Button>(Resource.Id.btnStandard).Click += (sender, e) =>
            {
                Purcase("com.alreria.mob.standard");
            };

             FindViewById<Button>(Resource.Id.btnPremium).Click += (sender, e) =>
             {
                 Purcase("com.alreria.mob.pro");

             };

             FindViewById<Button>(Resource.Id.btnOneTime).Click += (sender, e) =>
             {
                 Purcase("com.alreria.mob.one_time");

             };
            // The one-time and premium buttons keep their click handlers but are hidden, so only
            // the standard button can be tapped.
            FindViewById<Button>(Resource.Id.btnOneTime).Visibility = ViewStates.Gone;
            FindViewById<Button>(Resource.Id.btnPremium).Visibility = ViewStates.Gone;
            FindViewById<TextView>(Resource.Id.auditText).Visibility = ViewStates.Gone;

            // Calls the base version directly, skipping this class's override, so loading does not
            // also set the view model's no-internet state.
            base.ShowSpinner();
            ViewModel.BuySubscription += BuySubscription;
            var toolbar = (Toolbar)this.FindViewById(Resource.Id.toolbar);
            this.SetActionBar(toolbar);
            this.ActionBar.SetDisplayHomeAsUpEnabled(true);
            FindViewById<TextView>(Resource.Id.toolBart).Text = Resources.GetString(Resource.String.subscription);
            FindViewById<TextView>(Resource.Id.toolBart).SetTypeface(null, TypefaceStyle.Normal);
            FindViewById<ImageView>(Resource.Id.iconCountryFlag).Visibility = ViewStates.Gone;

            ViewModel.GetToken();
            ViewModel.OnSubscription += FillSubscription;
 

        }


        protected override  void OnResume()
        {
            base.OnResume();
            // One-shot flag from HomeView's launch intent. It is reset before buying so that a
            // later resume does not start a second purchase.
            if (Constants.PushAction == 1)
            {
                Constants.PushAction = 0;
                Purcase("com.alreria.mob.standard");
            }

        }

        /// <summary>
        /// "Advanced" buys the standard product. "Full" and any other name do nothing.
        /// </summary>
        void BuySubscription(string plan)
        {
            switch (plan)
            {
                case "Advanced":
                    Purcase("com.alreria.mob.standard");
                    break;
                case "Full":
                    break;

            }
        }

        void FillSubscription()
        {
            RunOnUiThread(() =>
            {
                // Labels need at least two plans. With a Metadata name, for example Gold with
                // amount 9.99 and interval month, the label reads "Gold\n $9.99/month"; otherwise
                // it is the plan's Name.
                if (ViewModel.SubscritionPlans != null && ViewModel.SubscritionPlans.Length > 1)
                {
                    FindViewById<Button>(Resource.Id.btnStandard).Text = String.IsNullOrEmpty(ViewModel.SubscritionPlans[0].Metadata.Name) ? ViewModel.SubscritionPlans[0].Name  :  
                        ViewModel.SubscritionPlans[0].Metadata.Name +"\n $"+ViewModel.SubscritionPlans[0].Amount+"/"+ViewModel.SubscritionPlans[0].Interval;

                    FindViewById<Button>(Resource.Id.btnPremium).Text = String.IsNullOrEmpty(ViewModel.SubscritionPlans[1].Metadata.Name) ? ViewModel.SubscritionPlans[1].Name :
                         ViewModel.SubscritionPlans[1].Metadata.Name + "\n $" + ViewModel.SubscritionPlans[1].Amount + "/" + ViewModel.SubscritionPlans[1].Interval;
                }
            });
            if (ViewModel.ActiveSubscription == null) return;
            // Splitting at 'T' keeps the date part, so "YYYY-MM-DDThh:mm:ss" becomes "YYYY-MM-DD".
            string[] arrStart = ViewModel.ActiveSubscription.StartDate.Split('T');
            string[] arrEnd = ViewModel.ActiveSubscription.EndDate.Split('T');
            RunOnUiThread(() =>
            {
                FindViewById<TextView>(Resource.Id.startDate).Text = arrStart[0];
                FindViewById<TextView>(Resource.Id.endDate).Text = arrEnd[0];
            });


            int remainigDays = 0;
            // A parse failure is swallowed and leaves remainigDays at 0.
            try
            {
                DateTime startDate = DateTime.Parse(arrStart[0]);
                DateTime endDate = DateTime.Parse(arrEnd[0]);
                remainigDays = (endDate - startDate).Days;
            }
            catch
            {

            }
            // Without a plan, the current-plan text is not set and HideCustomSpinner is not
            // reached.
            if (ViewModel.AccountInfoData.SubscriptionDto == null || ViewModel.AccountInfoData.SubscriptionDto.SubscriptionPlan == null ) return;
            RunOnUiThread(() =>
            {

                string planName;
                // The server name "Standard" maps to normalText and "Pro" to standartText. Other
                // names appear as received.
                switch (ViewModel.AccountInfoData.SubscriptionDto.SubscriptionPlan.Name)
                {
                    case "Standard":
                        planName = Resources.GetString(Resource.String.normalText);
                        break;

                    case "Pro":
                        planName = Resources.GetString(Resource.String.standartText);
                        break;
                    default:
                        planName = ViewModel.AccountInfoData.SubscriptionDto.SubscriptionPlan.Name;
                        break;

                }
                FindViewById<TextView>(Resource.Id.currentPlanText).Text = planName;
                // A protected account shows alreadyText in a fixed green.
                if (ViewModel.AccountInfoData.IsProtected)
                {
                    FindViewById<TextView>(Resource.Id.textOneTimeBay).Text = Resources.GetString(Resource.String.alreadyText);
                    FindViewById<TextView>(Resource.Id.textOneTimeBay).SetTextColor(Android.Graphics.Color.ParseColor("#46DEAC"));
                }

                HideCustomSpinner();
            });

        }

        private void SaveData(string token, string id,string state)
        {
            //Declare the file name of file.
            string filename = "myFile.txt";

            //Get the path.
            string folderPath = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;

            //Concatenate both folder path and file name.
            string fullPath = System.IO.Path.Combine(folderPath,Android.OS.Environment.DirectoryDownloads, filename);

            //Create the file to given path
            System.IO.FileStream fs = System.IO.File.Create(fullPath);
            fs.Close();

            //Write all text to file.
            System.IO.File.WriteAllText(fullPath, "TOKEN=" + token + " ID=" + id + " STATE=" + state);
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


        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Every activity result goes to the billing plugin, which uses it to complete a
            // pending PurchaseAsync.
            InAppBillingImplementation.HandleActivityResult(requestCode, resultCode, data);
        }



        async void Purcase(string productId)
        {
            try
            {

                var connected = await CrossInAppBilling.Current.ConnectAsync();

                if (!connected)
                {
                    return;
                }

                //try to purchase item
                CrossInAppBilling.Current.InTestingMode = false;
                // The fixed "apppayload" is the developer payload. A null result skips reporting.
                var purchase = await CrossInAppBilling.Current.PurchaseAsync(productId, ItemType.Subscription, "apppayload");
                if (purchase != null)
                {
                    var id = purchase.Id;
                    var token = purchase.PurchaseToken;
                    var state = purchase.State;
                    var t = purchase.ToString();
                    bool active = false;
                    
                    // Only the Purchased state counts as active. Other states are still reported,
                    // with active false and the purchase's ToString text.
                    if (state == Plugin.InAppBilling.Abstractions.PurchaseState.Purchased)
                    {
                        active = true;
                    }

                    ViewModel.SendSubscription(productId,token,"Google",active,t);
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                //Disconnect, it is okay if we never connected
                await CrossInAppBilling.Current.DisconnectAsync();
            }
        }





    }
}
