/*
 * Declares the third measurement-range parameter at variable V_Cond_Input_Temp_Comp_Rng3. It has
 * the same sub-index, title and shared state table as the other two. GetBuilder returns a new
 * builder on each call, typed to this class.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class TemperatureCompensationMeasurementRangeRange3Parameter : LongParameterDecoratorBase, ITemperatureCompensationMeasurementRangeRange3Parameter
{

    public TemperatureCompensationMeasurementRangeRange3Parameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<TemperatureCompensationMeasurementRangeRange3Parameter>()
                .WithVariableId("V_Cond_Input_Temp_Comp_Rng3")
                .WithSubIndex(4)
                .WithTitle("Measurement range")
                .AddTemperatureCompensationMeasurementRangeParameterStates();
    }
}
