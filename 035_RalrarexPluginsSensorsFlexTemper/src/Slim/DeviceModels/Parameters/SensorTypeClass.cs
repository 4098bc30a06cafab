namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;

/// <summary>
/// Bounds of the sensor type class codes (<see cref="SensorTypeClassParameter.States"/>): the RTD
/// classes lie at or below <see cref="Pt1000_Europe"/>, the ohm and potentiometer classes, whose
/// codes carry bit 5, at or above <see cref="Potmeter"/>.
/// </summary>
internal static class SensorTypeClass
{
    public const long Pt1000_Europe = 0x1F;

    public const long Potmeter = 0x20;
}
