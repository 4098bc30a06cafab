using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using System.ComponentModel;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;

/// <summary>
/// Device model key and typed access for <see cref="OutputTypeParameter"/>.
/// </summary>
public interface IOutputTypeParameter : ILongParameter
{
}
