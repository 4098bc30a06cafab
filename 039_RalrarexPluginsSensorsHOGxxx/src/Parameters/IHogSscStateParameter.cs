/*
 * Extends the SSC source-selection parameter with three state queries: whether events are active,
 * whether test mode is active, and whether the device is not configured.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters
{
    public interface IHogSscStateParameter : ISscXSourceSelectionParameter
    {
        bool IsEventsActive();
        bool IsTestModeActive();
        bool IsNotConfigured();
    }
}
