/*
 * Binds a list of spend-loyalty entries to rows inflated from spend_loyalty_points_item, showing
 * each entry's benefit and the points needed to redeem it. Count follows the list and is zero when
 * it is null, item ids are the positions, and GetItem returns no object. The logo shows one
 * drawable on the first row and another on every later row.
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
	public class SpendLoyalitiAdapter : BaseAdapter
	{
		private List<SpendLoyaliti> _spendLoyaliti;

		private Activity _activity;

		public SpendLoyalitiAdapter(Activity activity, List<SpendLoyaliti> spendLoyaliti)
		{
			_spendLoyaliti = spendLoyaliti;
		}

		public override int Count {
			get { return GetCount(); }
		}

		public int GetCount()
		{
			if (_spendLoyaliti == null)
			{
				return 0;
			}
			return _spendLoyaliti.Count;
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
				v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.spend_loyalty_points_item, parent, false);
			}

            var image = parent.Resources.GetIdentifier(_spendLoyaliti[position].BrandImage, "drawable", parent.Context.PackageName);
			// Both branches set the image, so a row recycled from position 0 into a later position
			// never keeps the first-row logo, and the reverse.
			if (position == 0)
			{
				v.FindViewById<ImageView>(Resource.Id.logo).SetImageDrawable(parent.Resources.GetDrawable(Resource.Drawable.spend_points_first));
			}
			else
			{
				v.FindViewById<ImageView>(Resource.Id.logo).SetImageDrawable(parent.Resources.GetDrawable(Resource.Drawable.spend_points_other));
			}
			v.FindViewById<TextView>(Resource.Id.benefit).Text = _spendLoyaliti[position].Benefit;
            // The list is indexed directly, so position must be below Count.
            v.FindViewById<TextView>(Resource.Id.points_for_redeem).Text = _spendLoyaliti[position].Points.ToString();

			return v;
		}
	}
}
