/*
 * Opens the vendor pricing page through an ACTION_VIEW intent started from the application
 * context. NewTask is needed because that context is not an activity, and any failure is only
 * written to the console.
 */
using System;
using AlreRia.Core.Services;
using Android.Content;
using MvvmCross.Platform.Droid;
using MvvmCross.Platform;
using Android.Net;
using Android.Graphics;

namespace AlreRia.Droid.Services
{
	public class PaymentService : IPaymentService
	{
		public void OpenStripeSite ()
		{
			try {
				var topActivity = Mvx.Resolve<IMvxAndroidGlobals> ().ApplicationContext;
				var uri = Android.Net.Uri.Parse ("http://vendor.example/Home/Pricing");
				var intent = new Intent (Intent.ActionView, uri);
				intent.SetFlags (ActivityFlags.NewTask);
				topActivity.StartActivity (intent);
			} catch (Exception ex)
			{
				System.Console.WriteLine (ex);
			}
		}
	}
}
