using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.AxMvp.Parameters.Diagnosis;

/// <summary>
/// Device model key and typed access for <see cref="OverTemperatureParameter"/>.
/// </summary>
public interface IOverTemperatureParameter : ILongParameter
{
}
