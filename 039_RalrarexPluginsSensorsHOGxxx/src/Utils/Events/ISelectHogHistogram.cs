/*
 * Exposes an event that announces a change of the selected histogram.
 */
using System;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events
{
    public interface ISelectHogHistogram
    {
        public event EventHandler<HistogramSelectedEventArgs> HistogramSelectionChanged;
    }
}
