/*
 * Shows messages and dialogs on Android for the shared view models: a toast or stock AlertDialog
 * for plain messages, and custom dialog classes for device and vendor settings, Wi-Fi password and
 * name input, email input, and success or error notices. Each custom-dialog method takes the
 * current top activity from MvvmCross, copies optional button titles and actions onto the dialog's
 * first and second buttons, makes the window background transparent and shows the dialog. Only
 * ShowMessageAsync returns its TaskCompletionSource's task, which completes on dismiss; the other
 * methods return right after Show. A caller learns of a choice only through the button actions it
 * passed.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using Android.Views;
using Android.Content;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Platform;
using AlreRia.Core.Services;
using MvvmCross.Platform.Droid;
using AlreRia.Core.Data;
using AlreRia.Core.ViewModels;
using AlreRia.Droid.Activities;
using AlreRia.Core.Api.Models;
using Android.Net.Wifi;
using AlreRia.Core.Api.Models.Alerts;

namespace AlreRia.Droid.Services
{
	public class MessageService : IMessageService
	{
		/// <summary>
		/// selectedNetwork goes to the dialog's constructor; a null button leaves that dialog
		/// button's title and click handler as the dialog class sets them.
		/// </summary>
		public void ShowChangeWifiMessage (string title, string message, MessageButtonData positiveButton = null, MessageButtonData negativeButton = null, AlreRiaDeviceDto selectedNetwork = null)
		{
			var taskCompletitionSource = new TaskCompletionSource<object> ();
			var topActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity> ().Activity;

			var alert = new ChangeWifiParamenertMessageDialog (topActivity,selectedNetwork);
			if (positiveButton != null) {
				alert.FirstButtonTitle = positiveButton.Title;
				alert.FirstButtonClicked += positiveButton.Action;
			}

			if (negativeButton != null) {
				alert.SecondButtonTitle = negativeButton.Title;
				alert.SecondButtonClicked += negativeButton.Action;
			}

			// A transparent window background leaves only the dialog's own layout visible instead
			// of the default window backing.
			alert.Window.SetBackgroundDrawable (new ColorDrawable (Color.Transparent));

			alert.DismissEvent += (e, i) => taskCompletitionSource.SetResult (null);

			alert.Show ();
		}

		/// <summary>
		/// openCameraDelegate is handed to the dialog as its OpenCamera callback before the buttons
		/// are wired, so it is in place when the dialog opens.
		/// </summary>
		public void ShowVendorMessage (string title, string message, IotDevicesViewModel.OpenCamera openCameraDelegate, MessageButtonData positiveButton = null, MessageButtonData negativeButton = null, UnknownVendor vendor = null)
		{
			var taskCompletitionSource = new TaskCompletionSource<object> ();
			var topActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity> ().Activity;

			var alert = new ChangeVendorParamenertMessageDialog (topActivity, vendor);
			alert.OpenCamera = openCameraDelegate;
			if (positiveButton != null) {
				alert.FirstButtonTitle = positiveButton.Title;
				alert.FirstButtonClicked += positiveButton.Action;
			}

			if (negativeButton != null) {
				alert.SecondButtonTitle = negativeButton.Title;
				alert.SecondButtonClicked += negativeButton.Action;
			}

			alert.Window.SetBackgroundDrawable (new ColorDrawable (Color.Transparent));

			alert.DismissEvent += (e, i) => taskCompletitionSource.SetResult (null);

			alert.Show ();
		}

		/// <summary>
		/// Single-button variant of the password prompt; the overload at the end of the class adds
		/// a second button.
		/// </summary>
		public void ShowInputMessage (string title, string message, MessageButtonData positiveButton = null, WifiMonitorData selectedNetwork = null)
		{
			var taskCompletitionSource = new TaskCompletionSource<object> ();
			var topActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity> ().Activity;
			var alert = new EnterWifiPasswordMessageDialog (topActivity, selectedNetwork);

			alert.Window.SetBackgroundDrawable (new ColorDrawable (Color.Transparent));
			alert.Message = message;
			if (positiveButton != null) {
				alert.FirstButtonTitle = positiveButton.Title;
				alert.FirstButtonClicked += positiveButton.Action;
			}

			alert.DismissEvent += (e, i) => taskCompletitionSource.SetResult (null);

			alert.Show ();
		}

		/// <summary>
		/// Same wiring as the two-button password prompt, but with the dialog for entering a
		/// network name.
		/// </summary>
		public void ShowInputMessageName (string title, string message, MessageButtonData positiveButton = null, MessageButtonData negativeButton = null, WifiMonitorData selectedNetwork = null)
		{
			var taskCompletitionSource = new TaskCompletionSource<object> ();
			var topActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity> ().Activity;
			var alert = new EnterWifiNameMessageDialog (topActivity, selectedNetwork);

			alert.Window.SetBackgroundDrawable (new ColorDrawable (Color.Transparent));
			alert.Message = message;
			if (positiveButton != null) {
				alert.FirstButtonTitle = positiveButton.Title;
				alert.FirstButtonClicked += positiveButton.Action;
			}

			if (negativeButton != null) {
				alert.SecondButtonTitle = negativeButton.Title;
				alert.SecondButtonClicked += negativeButton.Action;
			}

			alert.DismissEvent += (e, i) => taskCompletitionSource.SetResult (null);

			alert.Show ();
		}

		/// <summary>
		/// email, which may be null, is passed to the dialog as is.
		/// </summary>
		public void ShowInputMessageEmail (string title, string message, MessageButtonData positiveButton = null, System.Text.StringBuilder email = null)
		{
			var taskCompletitionSource = new TaskCompletionSource<object> ();
			var topActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity> ().Activity;
			var alert = new EnterEmailMessageDialog (topActivity, email);

			alert.Window.SetBackgroundDrawable (new ColorDrawable (Color.Transparent));
			alert.Message = message;
			if (positiveButton != null) {
				alert.FirstButtonTitle = positiveButton.Title;
				alert.FirstButtonClicked += positiveButton.Action;
			}

			alert.DismissEvent += (e, i) => taskCompletitionSource.SetResult (null);

			alert.Show ();
		}

		/// <summary>
		/// With no positive button the message becomes a short toast on the application context,
		/// and the title and negative button are ignored; otherwise a stock AlertDialog shows the
		/// title, the message and one or two buttons.
		/// </summary>
		public void ShowMessage (string title, string message, MessageButtonData positiveButton = null, MessageButtonData negativeButton = null)
		{
			var applicationContext = Mvx.Resolve<IMvxAndroidGlobals> ().ApplicationContext;

			if (positiveButton == null) {
				Toast.MakeText (applicationContext, message, ToastLength.Short).Show ();
				return;
			}

			// A dialog needs an activity's window, so it is built on the top activity.
			var alert = new AlertDialog.Builder (Mvx.Resolve<IMvxAndroidCurrentTopActivity> ().Activity);

			alert.SetTitle (title);
			alert.SetMessage (message);

			// The lambda adapts the dialog click signature to the parameterless action; the
			// button's Action must be non-null or the click throws.
			alert.SetPositiveButton (positiveButton.Title, (sender, args) => {
				positiveButton.Action ();
			});

			if (negativeButton != null) {
				alert.SetNegativeButton (negativeButton.Title, (sender, args) => {
					negativeButton.Action ();
				});
			}

			alert.Create ().Show ();
		}

		/// <summary>
		/// success picks the success or error style and custom swaps in CustomMessageDialog with
		/// that flag; for example success false and custom true builds
		/// CustomMessageDialog(activity, false).
		/// </summary>
		public Task ShowMessageAsync (string title, string message, bool success = true, bool custom = false, MessageButtonData positiveButton = null, MessageButtonData negativeButton = null)
		{
			var taskCompletitionSource = new TaskCompletionSource<object> ();
			var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity> ().Activity;

			// If posting to the UI thread throws, no dialog opens and the returned task completes
			// at once, as after a dismiss, so an awaiting caller goes on.
			try {
				// Dialog creation runs inside RunOnUiThread, so when called from another thread
				// the method returns the task before the dialog exists.
				activity.RunOnUiThread (() => {
					MessageDialogBase alert;

					if (success) {
						if (!custom) {
							alert = new SuccessMessageDialog (activity);
						} else {
							alert = new CustomMessageDialog (activity, true);
						}
					} else {
						if (!custom) {
							alert = new ErrorMessageDialog (activity);
						} else {
							alert = new CustomMessageDialog (activity, false);
						}
					}
					alert.Window.SetBackgroundDrawable (new ColorDrawable (Color.Transparent));

					alert.Title = title;
					alert.Message = message;

					if (positiveButton != null) {
						alert.FirstButtonTitle = positiveButton.Title;
						alert.FirstButtonClicked += positiveButton.Action;
						// A null or empty Color leaves the dialog's default button color.
						if (!String.IsNullOrEmpty(positiveButton.Color))
						{
							alert.FirstButtonColor = positiveButton.Color;
						}
					}

					if (negativeButton != null) {
						alert.SecondButtonTitle = negativeButton.Title;
						alert.SecondButtonClicked += negativeButton.Action;
						if (!String.IsNullOrEmpty(negativeButton.Color))
						{
							alert.SecondButtonColor = negativeButton.Color;
						}
					}

					// Completing the task on dismiss lets an awaiting caller resume however the
					// dialog closes, by a button or otherwise.
					alert.DismissEvent += (e, i) => taskCompletitionSource.SetResult (null);
					alert.Show ();
				});
			} catch (Exception) {
				taskCompletitionSource.SetResult (null);
			}

			return taskCompletitionSource.Task;
		}

		/// <summary>
		/// Two-button password prompt; apart from the second button it matches the single-button
		/// overload.
		/// </summary>
		public void ShowInputMessage (string title, string message, MessageButtonData positiveButton = null, MessageButtonData negativeButton = null, WifiMonitorData selectedNetwork = null)
		{
			var taskCompletitionSource = new TaskCompletionSource<object> ();
			var topActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity> ().Activity;
			var alert = new EnterWifiPasswordMessageDialog (topActivity, selectedNetwork);

			alert.Window.SetBackgroundDrawable (new ColorDrawable (Color.Transparent));
			alert.Message = message;
			if (positiveButton != null) {
				alert.FirstButtonTitle = positiveButton.Title;
				alert.FirstButtonClicked += positiveButton.Action;
			}

			if (negativeButton != null) {
				alert.SecondButtonTitle = negativeButton.Title;
				alert.SecondButtonClicked += negativeButton.Action;
			}

			alert.DismissEvent += (e, i) => taskCompletitionSource.SetResult (null);

			alert.Show ();
		}
	}
}
