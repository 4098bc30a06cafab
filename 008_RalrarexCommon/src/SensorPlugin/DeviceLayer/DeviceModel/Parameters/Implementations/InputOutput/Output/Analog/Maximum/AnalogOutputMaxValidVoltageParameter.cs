/*
 * Defines a float device parameter titled "Maximum", in volts, at sub-index 9 of
 * "V_Output_2PointScaler". That variable is not the "V_PV_2PointScaler" used by the process-value
 * parameters in this folder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;

public class AnalogOutputMaxValidVoltageParameter : FloatParameterDecoratorBase, IAnalogOutputMaxValidVoltageParameter
{
    public AnalogOutputMaxValidVoltageParameter(FloatParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // The object initializer sets Id, SubIndex, Title and Unit on the builder before it is
        // returned as IDeviceParameterBuilder.
        return new FloatParameterBuilder<AnalogOutputMaxValidVoltageParameter>()
        {
            Id = "V_Output_2PointScaler",
            SubIndex = 9,
            Title = "Maximum",
            Unit = Unit.Volt
        };
    }
}
