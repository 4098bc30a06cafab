using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Sios;

/// <summary>
/// Device model key and typed access for <see cref="Sio2InputDelayParameter"/>.
/// </summary>
public interface ISio2InputDelayParameter : ILongParameter
{
}
