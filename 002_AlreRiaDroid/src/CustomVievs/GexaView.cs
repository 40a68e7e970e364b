using Android.Content;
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
    }
}
