using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.PP20x.Parameters.Interfaces;

/// <summary>
/// The output value the transmitter drives on an alarm.
/// </summary>
public interface IOutputAlarmParameter : ILongParameter
{
}
