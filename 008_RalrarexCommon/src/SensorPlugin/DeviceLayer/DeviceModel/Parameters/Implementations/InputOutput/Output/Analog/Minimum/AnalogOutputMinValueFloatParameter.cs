/*
 * Reads sub-index 3 of V_PV_2PointScaler as a float in volts with the title Min. voltage.
 * AnalogOutputMinValueLongParameter addresses the same variable and sub-index as a long, so
 * changing the address here leaves that class on the old one.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;

public class AnalogOutputMinValueFloatParameter : FloatParameterDecoratorBase, IAnalogOutputMinValueFloatParameter
{
    public AnalogOutputMinValueFloatParameter(FloatParameter parameter) : base(parameter) { }

    public static IDeviceParameterBuilder GetBuilder() =>
        new FloatParameterBuilder<AnalogOutputMinValueFloatParameter>
        {
            Id = "V_PV_2PointScaler",
            SubIndex = 3,
            Title = "Min. voltage",
            Unit = Unit.Volt
        };
}
