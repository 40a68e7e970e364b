using System;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace AlreRia.Droid.Activities
{
    /// <summary>
    /// A dialog on a layout of its own with a title, a message and two buttons. The second button
    /// shows only once it has a title. A button runs its action, then closes the dialog.
    /// </summary>
    public abstract class MessageDialogBase : Dialog
    {
        private readonly TextView _firstButton;
        private readonly TextView _secondButton;

        public event Action FirstButtonClicked;
        public event Action SecondButtonClicked;

        protected MessageDialogBase(Activity activity, int layoutResId) : base(activity)
        {
            SetContentView(layoutResId);
            _firstButton = FindViewById<TextView>(Resource.Id.textViewMessageButton1);
            _secondButton = FindViewById<TextView>(Resource.Id.textViewMessageButton2);
            _secondButton.Visibility = ViewStates.Gone;

            _firstButton.Click += (s, e) =>
            {
                SaveInput();
                FirstButtonClicked?.Invoke();
                Dismiss();
            };
            _secondButton.Click += (s, e) =>
            {
                SecondButtonClicked?.Invoke();
                Dismiss();
            };
        }

        public string Title
        {
            set { FindViewById<TextView>(Resource.Id.alertTitle).Text = value; }
        }

        public string Message
        {
            set { FindViewById<TextView>(Resource.Id.alertMessageTextView).Text = value; }
        }

        public string FirstButtonTitle
        {
            set { _firstButton.Text = value; }
        }

        public string FirstButtonColor
        {
            set { _firstButton.SetTextColor(Color.ParseColor(value)); }
        }

        public string SecondButtonTitle
        {
            set
            {
                _secondButton.Text = value;
                _secondButton.Visibility = ViewStates.Visible;
            }
        }

        public string SecondButtonColor
        {
            set { _secondButton.SetTextColor(Color.ParseColor(value)); }
        }

        /// <summary>
        /// Called before the first button's action, so that the action reads what was entered.
        /// </summary>
        protected virtual void SaveInput()
        {
        }
    }
}
