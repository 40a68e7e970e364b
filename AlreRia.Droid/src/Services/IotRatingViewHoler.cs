using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace AlreRia.Droid.Services
{
    /// <summary>
    /// Iot rating view holer.
    /// </summary>
    public class IotRatingViewHoler : RecyclerView.ViewHolder
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public TextView Name { get; private set; }

        /// <summary>
        /// Gets the number.
        /// </summary>
        /// <value>The number.</value>
        public TextView Num { get; private set; }

        /// <summary>
        /// Gets the star1.
        /// </summary>
        /// <value>The star1.</value>
        public ImageView Star1 { get; private set; }

        /// <summary>
        /// Gets the star2.
        /// </summary>
        /// <value>The star2.</value>
        public ImageView Star2 { get; private set; }

        /// <summary>
        /// Gets the star3.
        /// </summary>
        /// <value>The star3.</value>
        public ImageView Star3 { get; private set; }

        /// <summary>
        /// Gets the star4.
        /// </summary>
        /// <value>The star4.</value>
        public ImageView Star4 { get; private set; }

        /// <summary>
        /// Gets the star5.
        /// </summary>
        /// <value>The star5.</value>
        public ImageView Star5 { get; private set; }

        /// <summary>
        /// Gets the star6.
        /// </summary>
        /// <value>The star6.</value>
        public ImageView Star6 { get; private set; }

        /// <summary>
        /// Gets the star7.
        /// </summary>
        /// <value>The star7.</value>
        public ImageView Star7 { get; private set; }

        /// <summary>
        /// Gets the star8.
        /// </summary>
        /// <value>The star8.</value>
        public ImageView Star8 { get; private set; }

        /// <summary>
        /// Gets the star9.
        /// </summary>
        /// <value>The star9.</value>
        public ImageView Star9 { get; private set; }

        /// <summary>
        /// Gets the star10.
        /// </summary>
        /// <value>The star10.</value>
        public ImageView Star10 { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:AlreRia.Droid.Services.IotRatingViewHoler"/> class.
        /// </summary>
        /// <param name="itemView">Item view.</param>
        public IotRatingViewHoler(View itemView) : base(itemView)
        {
            // Views are looked up once per holder so the adapter can reuse them when the
            // RecyclerView recycles the row. Each id must exist in the inflated row layout.
            // FindViewById returns null for a missing id, and that property then stays null.
            Name = itemView.FindViewById<TextView>(Resource.Id.textView13);
            Num = itemView.FindViewById<TextView>(Resource.Id.textView23);
            // The star ids are not in numeric order. Star1 uses imageView38 and Star10 uses
            // imageView4, so renaming or reordering ids in the layout changes which image each
            // star property points to.
            Star1 = itemView.FindViewById<ImageView>(Resource.Id.imageView38);
            Star2 = itemView.FindViewById<ImageView>(Resource.Id.imageView5);
            Star3 = itemView.FindViewById<ImageView>(Resource.Id.imageView6);
            Star4 = itemView.FindViewById<ImageView>(Resource.Id.imageView7);
            Star5 = itemView.FindViewById<ImageView>(Resource.Id.imageView8);
            Star6 = itemView.FindViewById<ImageView>(Resource.Id.imageView9);
            Star7 = itemView.FindViewById<ImageView>(Resource.Id.imageView10);
            Star8 = itemView.FindViewById<ImageView>(Resource.Id.imageView11);
            Star9 = itemView.FindViewById<ImageView>(Resource.Id.imageView12);
            Star10 = itemView.FindViewById<ImageView>(Resource.Id.imageView4);
        }
    }
}
