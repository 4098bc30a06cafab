using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.PP20x.Parameters.Interfaces;

/// <summary>
/// The output value at the lower end of the pressure range.
/// </summary>
public interface IOutputLowerLimitParameter : ILongParameter
{
}
