/*
 * Binds a list of earn-loyalty entries to list rows inflated from task_item, filling each row's
 * task, description and points text. Count follows the list and is zero when it is null, item ids
 * are the positions, and GetItem returns no object. Each row's done button runs the shown entry's
 * CallIotDevices handler. A dictionary keyed by button view remembers the attached handler, so a
 * recycled row drops its previous handler first.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AlreRia.Core.Api.Models;

namespace AlreRia.Droid
{
	public class EarnLoyalitiAdapter : BaseAdapter
	{
		private List<EarnLoyaliti> _earnLoyaliti;
		private Activity _activity;
		/// <summary>
		/// Holds one entry per done-button view ever bound, mapping it to the handler now
		/// subscribed to it; entries live as long as the adapter.
		/// </summary>
		private readonly Dictionary<View, EventHandler> _clicks = new Dictionary<View, EventHandler>();

		public EarnLoyalitiAdapter(Activity activity, List<EarnLoyaliti> earnLoyaliti)
		{
			_earnLoyaliti = earnLoyaliti;
		}

		public override int Count {
			get { return GetCount(); }
		}

		public int GetCount()
		{
			if (_earnLoyaliti == null)
			{
				return 0;
			}
			return _earnLoyaliti.Count;
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return null;
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View v = convertView;  // re-use an existing view, if one is available

			if (v == null)
			{
				v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.task_item, parent, false);
			}

			// A reused view drops the handler of the row it showed before, so a click runs only the
			// shown item's callback.
			var doneButton = v.FindViewById<TextView>(Resource.Id.done_button);
			if (_clicks.TryGetValue(doneButton, out var click))
			{
				doneButton.Click -= click;
			}
			// The same delegate is stored and subscribed, so the handler removed on the next reuse
			// is exactly the one added here.
			doneButton.Click += _clicks[doneButton] = _earnLoyaliti[position].CallIotDevices;
			// The list is indexed directly, so position must be below Count.
			v.FindViewById<TextView>(Resource.Id.task_text).Text = _earnLoyaliti[position].Task;
			v.FindViewById<TextView>(Resource.Id.description_text).Text = _earnLoyaliti[position].Descriprion;
			v.FindViewById<TextView>(Resource.Id.data_text_2).Text = _earnLoyaliti[position].Points.ToString();

			return v;
		}
	}
}
