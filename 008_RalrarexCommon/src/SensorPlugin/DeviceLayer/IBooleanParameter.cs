/*
 * Device parameter whose typed value is a read-write bool.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public interface IBooleanParameter : IDeviceParameter
    {
        bool Value { get; set; }
    }
}
