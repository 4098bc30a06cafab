/*
 * A parameter holding a single read-write bool.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

public interface IBooleanParameter : IDeviceParameter
{
    bool Value { get; set; }
}
