using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;

/// <summary>
/// Parameter whose raw values map to named device states.
/// </summary>
public interface IParameterWithDeviceStates : IDeviceParameter, IHaveDeviceStates
{
}
