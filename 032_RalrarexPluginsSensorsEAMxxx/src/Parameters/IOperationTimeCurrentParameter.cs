using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Parameters;

/// <summary>
/// The operating time since the last power-up.
/// </summary>
public interface IOperationTimeCurrentParameter : ILongParameter
{
}
