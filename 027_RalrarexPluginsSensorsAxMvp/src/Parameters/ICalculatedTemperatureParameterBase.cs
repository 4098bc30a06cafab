using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Plugins.Sensors.AxMvp.Parameters;

/// <summary>
/// A channel's temperature: in the unit of the temperature scale, for the channel's analog mode.
/// </summary>
public interface ICalculatedTemperatureParameterBase : IFloatParameter, IUnitProvidingParameter
{
}
