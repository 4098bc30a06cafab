/*
 * Wraps the CAN FFT output averaging period and builds it with the title "Averaging period" and
 * milliseconds as its unit.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Fft;

public class FftAveragingPeriodParameter : LongParameterDecoratorBase
{
    public FftAveragingPeriodParameter(LongParameter parameter) : base(parameter)
    {
    }

    public new static IDeviceParameterBuilder GetBuilder()
    {
        // No factor is set, unlike the main message period, which scales by 0.001 to seconds, so
        // the unit given here stays milliseconds.
        return DeviceParameterBuilders
            .Long<FftAveragingPeriodParameter>()
            .WithVariableId("CAN FFT Out Avg Period")
            .WithTitle("Averaging period")
            .WithUnit(Unit.Millisecond);
    }
}
