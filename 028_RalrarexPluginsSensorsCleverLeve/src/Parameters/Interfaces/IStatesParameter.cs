using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

/// <summary>
/// Device model key of the device's state word.
/// </summary>
public interface IStatesParameter : ILongParameter
{
}
