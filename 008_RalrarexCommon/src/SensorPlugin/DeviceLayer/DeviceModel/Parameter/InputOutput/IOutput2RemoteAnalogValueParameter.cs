using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput;

/// <summary>
/// Device model key and typed access for <see cref="Output2RemoteAnalogValueParameter"/>.
/// </summary>
public interface IOutput2RemoteAnalogValueParameter : ILongParameter
{
}
