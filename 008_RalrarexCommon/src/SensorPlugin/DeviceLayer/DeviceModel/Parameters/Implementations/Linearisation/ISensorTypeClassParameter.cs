using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Linearisation;

/// <summary>
/// The class of the sensor type connected to a transmitter (RTD, thermocouple, mV, ohm ...),
/// which decides the linearisation table that applies.
/// </summary>
public interface ISensorTypeClassParameter : ILongParameter
{
}
