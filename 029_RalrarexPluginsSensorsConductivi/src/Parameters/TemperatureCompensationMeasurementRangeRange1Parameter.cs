/*
 * Wraps the long parameter at variable V_Cond_Input_Temp_Comp_Rng1, sub-index 4, titled
 * Measurement range. It fills its states from the shared measurement-range table. The Range2 and
 * Range3 parameters use the same sub-index and title, so only the variable id tells the three
 * apart.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class TemperatureCompensationMeasurementRangeRange1Parameter : LongParameterDecoratorBase, ITemperatureCompensationMeasurementRangeRange1Parameter
{

    public TemperatureCompensationMeasurementRangeRange1Parameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<TemperatureCompensationMeasurementRangeRange1Parameter>()
                .WithVariableId("V_Cond_Input_Temp_Comp_Rng1")
                .WithSubIndex(4)
                .WithTitle("Measurement range")
                .AddTemperatureCompensationMeasurementRangeParameterStates();
    }

}
