using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput;

/// <summary>
/// Device model key and typed access for <see cref="Output1PolarityParameter"/>.
/// </summary>
public interface IOutput1PolarityParameter : IStateParameter
{
}
