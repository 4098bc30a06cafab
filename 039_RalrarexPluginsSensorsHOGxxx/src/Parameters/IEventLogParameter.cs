/*
 * Contract for an octet-string parameter that yields its content as a sequence of HogEventLogEntry
 * items.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.OctetString;
using Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters
{
    public interface IEventLogParameter : IOctetStringParameter
    {
        IEnumerable<HogEventLogEntry> GetLogEntries();
    }
}
