/*
 * List adapter for the risks screen. It builds one row per AlertModel, filling the texts through
 * the Core value converters. Each button is wired to the alert's own commands or to the RisksView
 * passed in. The subscription plan id decides what the fix button does. The otherTab flag hides
 * the ignore and archive buttons.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Input;
using Android.Views;
using Android.Widget;
using AlreRia.Core.Converters;
using AlreRia.Core.Models;
using AlreRia.Droid.Views;

namespace AlreRia.Droid.Services
{
    /// <summary>
    /// Rows of one risks tab. The fix text is shown only on a paid plan; free plans (1 and 2) get
    /// the purchase dialog instead. The other tabs (otherTab) offer no ignore or archive.
    /// </summary>
    public class RisksAdapter : BaseAdapter
    {
        private readonly RisksView _activity;
        private readonly int _subscriptionPlanId;
        private readonly ICommand _showAlertDialogCommand;
        private readonly bool _otherTab;

        public RisksAdapter(RisksView activity, List<AlertModel> alerts, bool isSubscribed, ref int lastSeen, int subscriptionPlanId, ICommand showAlertDialogCommand, bool otherTab = false)
        {
            _activity = activity;
            AlertsCollection = alerts;
            _subscriptionPlanId = subscriptionPlanId;
            _showAlertDialogCommand = showAlertDialogCommand;
            _otherTab = otherTab;
        }

        public List<AlertModel> AlertsCollection { get; set; }

        /// <summary>
        /// A null list counts as empty, so the list shows no rows instead of failing.
        /// </summary>
        public override int Count
        {
            get { return AlertsCollection == null ? 0 : AlertsCollection.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        /// <summary>
        /// Rows are identified by position alone; the alert id plays no part here.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// A fresh row is inflated on every call and convertView is never reused, so the click
        /// handlers added below go on a new view each time and never stack up.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var alert = AlertsCollection[position];
            // Null when the alert has no id; the like and dislike calls then receive null.
            var id = alert.Dto.AlertId?.ToString();
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.risk_item_view, parent, false);

            view.FindViewById<TextView>(Resource.Id.txtDeviceName).Text =
                (string)new RiskDeviceNameTextValueConverter().Convert(alert.Dto, typeof(string), null, CultureInfo.CurrentUICulture);
            view.FindViewById<TextView>(Resource.Id.textViewAlertRiskLevelText).Text =
                (string)new AlertRiskTextValueConverter().Convert(alert.Dto.Severity, typeof(string), null, CultureInfo.CurrentUICulture);
            view.FindViewById<TextView>(Resource.Id.txtCritical).Text =
                (string)new AlertSecurityWarningTextValueConverter().Convert(alert.Dto.Severity, typeof(string), null, CultureInfo.CurrentUICulture);
            view.FindViewById<TextView>(Resource.Id.tvName).Text = alert.Dto.AlertType?.Name;
            view.FindViewById<TextView>(Resource.Id.tvMessage).Text = alert.Dto.Message;
            // A missing counter is shown as 0.
            view.FindViewById<TextView>(Resource.Id.txtNum).Text =
                (string)new RiskCounterValueConverter().Convert(alert.Dto.Counter ?? 0, typeof(string), null, CultureInfo.CurrentUICulture);
            view.FindViewById<TextView>(Resource.Id.status).Text = alert.HandledByText;
            view.FindViewById<TextView>(Resource.Id.tvState).Text = alert.Dto.Status.ToString();

            var description = view.FindViewById<TextView>(Resource.Id.txtDescription);
            description.Text = alert.Dto.AlertType?.HowToFix;
            var learn = view.FindViewById<TextView>(Resource.Id.txtLearn);
            learn.Text = alert.Dto.AlertType?.LearnText;
            view.FindViewById<Button>(Resource.Id.btnFix).Click += (s, e) =>
            {
                // Plan 1 or 2 opens the purchase dialog; plan 3 reveals the fix and learn texts;
                // plan 0 or below does nothing.
                if (_subscriptionPlanId == 1 || _subscriptionPlanId == 2)
                {
                    _showAlertDialogCommand.Execute(null);
                }
                else if (_subscriptionPlanId > 0)
                {
                    // Both texts are revealed together, and they stay visible until the row is
                    // rebuilt.
                    description.Visibility = learn.Visibility = ViewStates.Visible;
                }
            };

            // The like button sends 1 and the dislike button sends 2, both with the alert id as
            // text.
            view.FindViewById<ImageView>(Resource.Id.imgLike).Click += (s, e) => _activity.SendLikeDislike(1, id);
            view.FindViewById<ImageView>(Resource.Id.imgDislike).Click += (s, e) => _activity.SendLikeDislike(2, id);

            var ignore = view.FindViewById<Button>(Resource.Id.btnIgnore);
            ignore.Click += (s, e) => alert.IgnoreRiskCommand.Execute(null);
            var archive = view.FindViewById<Button>(Resource.Id.btnArchiveRisk);
            archive.Click += (s, e) => alert.ArchiveRiskCommand.Execute(null);
            // On other tabs the buttons are hidden, not removed, so their handlers remain but
            // cannot be reached.
            ignore.Visibility = archive.Visibility = _otherTab ? ViewStates.Gone : ViewStates.Visible;

            var solve = view.FindViewById<Button>(Resource.Id.buttonSolve);
            // The solve button is wired on every tab and every plan.
            solve.Click += (s, e) => alert.CallServiceProviderCommand.Execute(null);

            return view;
        }
    }
}
