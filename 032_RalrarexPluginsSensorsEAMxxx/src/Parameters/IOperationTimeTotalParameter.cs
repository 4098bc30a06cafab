using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Parameters;

/// <summary>
/// The total operating time.
/// </summary>
public interface IOperationTimeTotalParameter : ILongParameter
{
}
