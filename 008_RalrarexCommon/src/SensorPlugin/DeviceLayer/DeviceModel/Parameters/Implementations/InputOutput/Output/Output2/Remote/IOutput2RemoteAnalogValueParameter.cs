using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output2.Remote;

/// <summary>
/// Device model key and typed access for <see cref="Output2RemoteAnalogValueParameter"/>.
/// </summary>
public interface IOutput2RemoteAnalogValueParameter : ILongParameter
{
}
