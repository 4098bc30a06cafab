using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

/// <summary>
/// The corrected temperature of the first RTD correction point.
/// </summary>
public interface IRtdCorrectionPt1CorrectedParameter : IFloatParameter
{
}
