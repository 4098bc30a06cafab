using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.PP20x.Parameters.Interfaces;

/// <summary>
/// The material of the sensor's seal.
/// </summary>
public interface ISealMaterialParameter : ILongParameter
{
}
