using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

/// <summary>
/// Device model key and typed access for <see cref="OutputConductivityRange1UrvParameter"/>.
/// </summary>
public interface IOutputConductivityRange1UrvParameter : IFloatParameter
{
}
