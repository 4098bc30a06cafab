/*
 * Exposes sub-index 7 of V_Output_2PointScaler as a float parameter in volts with the title
 * Minimum. The constructor passes the built FloatParameter to the decorator base, and GetBuilder
 * sets the address and metadata through an object initializer.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;

public class AnalogOutputMinValidVoltageParameter : FloatParameterDecoratorBase, IAnalogOutputMinValidVoltageParameter
{
    public AnalogOutputMinValidVoltageParameter(FloatParameter parameter) : base(parameter) { }

    public static IDeviceParameterBuilder GetBuilder() =>
        new FloatParameterBuilder<AnalogOutputMinValidVoltageParameter>
        {
            Id = "V_Output_2PointScaler",
            SubIndex = 7,
            Title = "Minimum",
            Unit = Unit.Volt
        };
}
