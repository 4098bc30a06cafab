using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Temperature;

/// <summary>
/// Device model key and typed access for <see cref="OutputTemperatureAtUrvParameter"/>.
/// </summary>
public interface IOutputTemperatureAtUrvParameter : IFloatParameter
{
}
