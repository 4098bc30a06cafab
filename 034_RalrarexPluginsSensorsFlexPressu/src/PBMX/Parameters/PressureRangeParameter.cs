/*
 * Wraps the string device parameter that holds the pressure range codification.
 * PressureRangeParameterCalculated looks it up by this type and passes its Value to the range
 * provider to get the cell type and unit.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class PressureRangeParameter : StringParameterDecoratorBase
{
    public PressureRangeParameter(StringParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// The type exists so GetSourceParameter&lt;PressureRangeParameter&gt;() can find this value;
    /// the builder only sets the id and title.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new StringParameterBuilder<PressureRangeParameter>()
            .WithVariableId("Pressure range codification")
            .WithTitle("Pressure range codification");
    }
}
