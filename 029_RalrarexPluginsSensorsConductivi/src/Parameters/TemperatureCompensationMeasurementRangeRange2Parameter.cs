/*
 * Declares the second measurement-range parameter at variable V_Cond_Input_Temp_Comp_Rng2,
 * sub-index 4. Its states come from AddTemperatureCompensationMeasurementRangeParameterStates, so
 * a raw 10000 reads as "0 to 1000 mS/cm", exactly as it does for Range1 and Range3.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class TemperatureCompensationMeasurementRangeRange2Parameter : LongParameterDecoratorBase, ITemperatureCompensationMeasurementRangeRange2Parameter
{
    public TemperatureCompensationMeasurementRangeRange2Parameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<TemperatureCompensationMeasurementRangeRange2Parameter>()
                .WithVariableId("V_Cond_Input_Temp_Comp_Rng2")
                .WithSubIndex(4)
                .WithTitle("Measurement range")
                .AddTemperatureCompensationMeasurementRangeParameterStates();
    }
}
