using Mixpanel.Android.MpMetrics;

namespace AlreRia.Droid
{
    /// <summary>
    /// Holds the Mixpanel instance that the sign-in screens create and the others share.
    /// </summary>
    public static class DAL
    {
        public static MixpanelAPI Mixpanel { get; set; }
    }
}
