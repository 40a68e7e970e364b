/*
 * Binds a list of IotRating items to RecyclerView rows, each showing a device name and ten stars.
 * The first Rating stars are yellow and the rest gray. OnCreateViewHolder inflates the
 * rating_iot_item layout into an IotRatingViewHoler, and OnBindViewHolder fills it for one
 * position.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;

namespace AlreRia.Droid.Services
{
    public class IotAdapter : RecyclerView.Adapter
    {
       
        private List<Core.Api.Models.IotRating> _iotRating;
        /// <summary>
        /// Reassigned on every bind, so it only holds the row most recently bound.
        /// </summary>
        private List<ImageView> _stars;
        private IotRatingViewHoler _vh;

        public IotAdapter( List<Core.Api.Models.IotRating> iotRating)
        {
            _iotRating = iotRating;
        }

        /// <summary>
        /// The count comes from the list given to the constructor, which must not be null.
        /// </summary>
        public override int ItemCount => _iotRating.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            _vh = holder as IotRatingViewHoler;
            // Index j in this list maps to star j+1.
            _stars = new List<ImageView>() { _vh.Star1, _vh.Star2, _vh.Star3, _vh.Star4, _vh.Star5, _vh.Star6, _vh.Star7, _vh.Star8, _vh.Star9, _vh.Star10 };
            _vh.Num.Text = "";
            _vh.Name.Text = _iotRating[position].Device;
            // Together the two loops set all ten stars on every bind, so a recycled holder never
            // keeps stars from an earlier row. For example, Rating 3 paints indexes 0–2 yellow and
            // 3–9 gray. Rating must be from 0 to 10 to stay within the list.
            for (int j=0;j<_iotRating[position].Rating;j++)
            {
                _stars[j].SetImageResource(Resource.Drawable.yellow_star);
            }
            for(int j= _iotRating[position].Rating; j< 10;j++)
            {
                  _stars[j].SetImageResource(Resource.Drawable.gray_star);
            }
            
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            
            View itemView = LayoutInflater.From(parent.Context).Inflate(
                Resource.Layout.rating_iot_item, parent, false);
            _vh = new IotRatingViewHoler(itemView);
            return _vh;
        }
    }


   

}
