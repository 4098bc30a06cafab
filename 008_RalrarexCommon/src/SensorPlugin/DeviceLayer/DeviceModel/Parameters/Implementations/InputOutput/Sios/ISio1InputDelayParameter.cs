using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Sios;

/// <summary>
/// Device model key and typed access for <see cref="Sio1InputDelayParameter"/>.
/// </summary>
public interface ISio1InputDelayParameter : ILongParameter
{
}
