using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace AlreRia.Droid.CustomVievs
{
    /// <summary>
    /// The health hexagon of the home screen; each sector is healthy when its value is true.
    /// </summary>
    public class GexaView : View
    {
        public GexaView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public bool[] Sectors { get; set; }

        public void Show()
        {
            Invalidate();
        }

        /// <summary>One pie sector a flag, clockwise from the top, in the healthy or the failing colour.</summary>
        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            if (Sectors == null)
            {
                return;
            }
            var paint = new Paint();
            var bounds = new RectF(0, 0, canvas.Width, canvas.Height);
            var sweep = 360f / Sectors.Length;
            for (var i = 0; i < Sectors.Length; i++)
            {
                paint.Color = Resources.GetColor(Sectors[i] ? Resource.Color.sector_ok : Resource.Color.sector_bad);
                canvas.DrawArc(bounds, i * sweep - 90, sweep, true, paint);
            }
        }
    }
}
