/*
 * Concrete dialogs built on MessageDialogBase. Four of them add nothing to the base but their
 * layout. The input dialogs copy what was typed into an object the caller passed in. The copy
 * happens in SaveInput, which the base runs just before FirstButtonClicked, so a handler of that
 * event reads the caller's object already updated, while the second button leaves it untouched.
 * Each input dialog skips the copy when its target is null.
 */
using System.Text;
using Android.App;
using Android.Widget;
using AlreRia.Core.Api.Models;
using AlreRia.Core.Api.Models.Alerts;
using AlreRia.Core.Data;
using AlreRia.Core.ViewModels;

namespace AlreRia.Droid.Activities
{
    public class SuccessMessageDialog : MessageDialogBase
    {
        /// <summary>
        /// Same behaviour as the base; only the success_message layout is chosen here.
        /// </summary>
        public SuccessMessageDialog(Activity activity) : base(activity, Resource.Layout.success_message)
        {
        }
    }

    public class ErrorMessageDialog : MessageDialogBase
    {
        public ErrorMessageDialog(Activity activity) : base(activity, Resource.Layout.error_message)
        {
        }
    }

    public class CustomMessageDialog : MessageDialogBase
    {
        public CustomMessageDialog(Activity activity, bool success) : base(activity, Resource.Layout.custom_message)
        {
        }
    }

    public class ChangeWifiParamenertMessageDialog : MessageDialogBase
    {
        public ChangeWifiParamenertMessageDialog(Activity activity, AlreRiaDeviceDto device) : base(activity, Resource.Layout.change_wi_fi_paramaters_message)
        {
        }
    }

    /// <summary>
    /// The model and link typed in go into the vendor; the camera image opens the camera, the file
    /// image the file picker, and "Photo attached" shows once either has handed back a photo.
    /// </summary>
    public class ChangeVendorParamenertMessageDialog : MessageDialogBase
    {
        private readonly UnknownVendor _vendor;

        public ChangeVendorParamenertMessageDialog(Activity activity, UnknownVendor vendor) : base(activity, Resource.Layout.change_vendor_paramaters_message)
        {
            _vendor = vendor;
            // Pre-fills the model field, so confirming without edits writes the same model back; a
            // null vendor leaves the field empty.
            FindViewById<EditText>(Resource.Id.edName).Text = vendor?.Model;
            // OpenCamera is a property assigned after construction, so a click before it is set
            // does nothing.
            FindViewById<ImageView>(Resource.Id.imgCamera).Click += (s, e) => OpenCamera?.Invoke();
            FindViewById<ImageView>(Resource.Id.imgFile).Click += (s, e) => Core.Constants.OpenFile?.Invoke();
            // Constants.SetFile is a single static hook that each new vendor dialog overwrites, so
            // a file handed back goes to the most recently built dialog's label.
            Core.Constants.SetFile = file => FindViewById<TextView>(Resource.Id.tvFile).Visibility = Android.Views.ViewStates.Visible;
        }

        public IotDevicesViewModel.OpenCamera OpenCamera { get; set; }

        protected override void SaveInput()
        {
            // A null vendor makes the first button a plain close; the typed model and link are
            // dropped.
            if (_vendor != null)
            {
                _vendor.Model = FindViewById<EditText>(Resource.Id.edName).Text;
                _vendor.Link = FindViewById<EditText>(Resource.Id.edLink).Text;
            }
        }
    }

    /// <summary>
    /// The password typed in goes into the network's WifiPassword.
    /// </summary>
    public class EnterWifiPasswordMessageDialog : MessageDialogBase
    {
        private readonly WifiMonitorData _network;

        public EnterWifiPasswordMessageDialog(Activity activity, WifiMonitorData network) : base(activity, Resource.Layout.input_message)
        {
            _network = network;
        }

        protected override void SaveInput()
        {
            if (_network != null)
            {
                _network.WifiPassword = FindViewById<EditText>(Resource.Id.edPassword).Text;
            }
        }
    }

    /// <summary>
    /// Starts with the network's name; the name typed in replaces it.
    /// </summary>
    public class EnterWifiNameMessageDialog : MessageDialogBase
    {
        private readonly WifiMonitorData _network;

        public EnterWifiNameMessageDialog(Activity activity, WifiMonitorData network) : base(activity, Resource.Layout.input_message_name)
        {
            _network = network;
            // The field starts with the current name, so an unedited confirm keeps the name
            // unchanged.
            FindViewById<EditText>(Resource.Id.edName).Text = network?.WifiName;
        }

        protected override void SaveInput()
        {
            if (_network != null)
            {
                _network.WifiName = FindViewById<EditText>(Resource.Id.edName).Text;
            }
        }
    }

    /// <summary>
    /// The address typed in comes back through the caller's StringBuilder.
    /// </summary>
    public class EnterEmailMessageDialog : MessageDialogBase
    {
        private readonly StringBuilder _email;

        public EnterEmailMessageDialog(Activity activity, StringBuilder email) : base(activity, Resource.Layout.input_message_email)
        {
            // Keeps the caller's own builder, which is the only way the typed address reaches the
            // caller.
            _email = email;
        }

        protected override void SaveInput()
        {
            // Clear before Append makes the builder hold only the new text; a builder holding
            // "old" and the input "new" ends as "new", not "oldnew".
            _email?.Clear().Append(FindViewById<EditText>(Resource.Id.edEmail).Text);
        }
    }
}
