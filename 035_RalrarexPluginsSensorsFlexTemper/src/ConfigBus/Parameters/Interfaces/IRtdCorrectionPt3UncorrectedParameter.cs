using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

/// <summary>
/// The measured temperature of the third RTD correction point.
/// </summary>
public interface IRtdCorrectionPt3UncorrectedParameter : IFloatParameter
{
}
