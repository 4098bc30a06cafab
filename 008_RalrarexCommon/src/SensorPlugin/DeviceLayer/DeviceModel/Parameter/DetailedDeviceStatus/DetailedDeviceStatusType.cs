using MoreLinq;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.DetailedDeviceStatus
{
    /// <summary>
    /// Severity of a detailed device status entry.
    /// </summary>
    public enum DetailedDeviceStatusType
    {
        Warning,
        Error
    }
}
