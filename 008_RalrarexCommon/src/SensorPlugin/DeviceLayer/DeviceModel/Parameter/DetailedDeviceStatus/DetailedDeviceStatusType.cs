/*
 * Severity levels for detailed device status entries: warning or error.
 */
using MoreLinq;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus
{
    public enum DetailedDeviceStatusType
    {
        Warning,
        Error
    }
}
