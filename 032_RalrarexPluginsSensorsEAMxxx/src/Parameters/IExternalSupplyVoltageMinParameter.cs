using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Parameters;

/// <summary>
/// The lowest external supply voltage recorded.
/// </summary>
public interface IExternalSupplyVoltageMinParameter : ILongParameter
{
}
