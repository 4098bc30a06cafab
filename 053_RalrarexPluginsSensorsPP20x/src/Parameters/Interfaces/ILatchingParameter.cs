using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.PP20x.Parameters.Interfaces;

/// <summary>
/// Whether the pressure switch holds a wire break (latching) until it is reset.
/// </summary>
public interface ILatchingParameter : ILongParameter
{
}
