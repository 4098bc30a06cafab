/*
 * Defines a float device parameter titled "Max. voltage", in volts, at sub-index 5 of
 * "V_PV_2PointScaler".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;

public class AnalogOutputMaxValueFloatParameter : FloatParameterDecoratorBase, IAnalogOutputMaxValueFloatParameter
{
    public AnalogOutputMaxValueFloatParameter(FloatParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // AnalogOutputMaxValueLongParameter builds the same variable and sub-index with no title.
        // Both classes therefore address one slot, one as a float and one as a long.
        return new FloatParameterBuilder<AnalogOutputMaxValueFloatParameter>()
        {
            Id = "V_PV_2PointScaler",
            SubIndex = 5,
            Title = "Max. voltage",
            Unit = Unit.Volt
        };
    }
}
