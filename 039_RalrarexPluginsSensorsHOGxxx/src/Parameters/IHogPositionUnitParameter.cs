using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

/// <summary>
/// Device model key of the position unit.
/// </summary>
public interface IHogPositionUnitParameter : ILongParameter
{
}
