using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

/// <summary>
/// Device model key of a value of a switch's adaptive trigger.
/// </summary>
public interface ISwitchPointAdaptiveParameter : ILongParameter
{
}
