/*
 * Declares the serial number as a string parameter read under variable ID "SerialNumber" and
 * titled "Serial number", with no unit, factor or limiter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.CPX.Parameters;

/// <summary>
/// The serial number as the device gives it, shown as text.
/// </summary>
public class SerialNumberParameter : StringParameterDecoratorBase
{
    public SerialNumberParameter(StringParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// The variable ID has no space, unlike the title; the two are separate strings.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() => new StringParameterBuilder<SerialNumberParameter>()
        .WithVariableId("SerialNumber")
        .WithTitle("Serial number");
}
