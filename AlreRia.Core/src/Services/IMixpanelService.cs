/*
 * Tracks an event named by a view-model string, with string properties.
 */
using System.Collections.Generic;

namespace AlreRia.Core.Services
{
    public interface IMixpanelService
    {
        void Track(string viewModel, Dictionary<string, string> prop);
    }
}
