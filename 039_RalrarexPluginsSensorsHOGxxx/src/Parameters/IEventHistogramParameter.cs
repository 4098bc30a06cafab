/*
 * Contract for an octet-string parameter that yields four separate sequences of histogram entries
 * for charts: two position groups, environment and info.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.OctetString;
using Ralrarex.Visuals.ChartArea.Charts.Data;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters
{
    public interface IEventHistogramParameter : IOctetStringParameter
    {
        IEnumerable<HistogramEntry> GetPos0Entries();
        IEnumerable<HistogramEntry> GetPos1Entries();
        IEnumerable<HistogramEntry> GetEnvEntries();
        IEnumerable<HistogramEntry> GetInfoEntries();
    }
}
