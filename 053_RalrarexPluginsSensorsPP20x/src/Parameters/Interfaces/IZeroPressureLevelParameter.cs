using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.PP20x.Parameters.Interfaces;

/// <summary>
/// The pressure level the transmitter takes as zero.
/// </summary>
public interface IZeroPressureLevelParameter : ILongParameter
{
}
