/*
 * Wraps a LongParameter as the measurement mode, with GetBuilder mapping raw device values onto
 * the nested States enum.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class MeasurementModeParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IMeasurementModeParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Raw 1 and 2 map to Conductivity and Concentration, whose implicit enum numbers are 0 and
        // 1, so the pairing comes from these WithState calls rather than enum order; raw 0 is
        // given no state.
        return new LongParameterBuilder<MeasurementModeParameter>()
            .WithVariableId("V_Meas_Mode")
            .WithSubIndex(1)
            .WithTitle("Measurement mode")
            .WithState(1, States.Conductivity)
            .WithState(2, States.Concentration);
    }

    public enum States
    {
        Conductivity,
        Concentration
    }

}
