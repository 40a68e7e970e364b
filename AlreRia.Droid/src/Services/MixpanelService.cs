using System.Collections.Generic;
using System.Linq;
using AlreRia.Core.Services;
using Mixpanel.Android.MpMetrics;
using Org.Json;

namespace AlreRia.Droid.Services
{
    /// <summary>
    /// Mixpanel service.
    /// </summary>
    public class MixpanelService : IMixpanelService
    {
        /// <summary>
        /// Track the specified viewModel and prop.
        /// </summary>
        /// <returns>The track.</returns>
        /// <param name="viewModel">View model.</param>
        /// <param name="prop">Property.</param>
        public void Track(string viewModel, Dictionary<string, string> prop)
        {
            // With no Mixpanel instance available, the event is dropped without any error.
            var mixpanel = DAL.Mixpanel;

            if (mixpanel != null)
            {
                var props = new JSONObject();
                // A null dictionary throws here. Keys and values are read by the same index, so
                // each pair stays matched.
                for (int i = 0; i < prop.Count; i++)
                {
                    props.Put(prop.Keys.ElementAt(i), prop.Values.ElementAt(i));
                }

                mixpanel.Track(viewModel, props);
            }
        }
    }
}
