using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Parameters;

/// <summary>
/// The external supply voltage now.
/// </summary>
public interface IExternalSupplyVoltageCurrentParameter : ILongParameter
{
}
