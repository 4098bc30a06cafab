/*
 * Adds a double ScaledValue beside each implementer's own typed value.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;

public interface INumericParameter : IDeviceParameter, IHaveNumericParameterProperties
{
    double ScaledValue { get; set; }
}
