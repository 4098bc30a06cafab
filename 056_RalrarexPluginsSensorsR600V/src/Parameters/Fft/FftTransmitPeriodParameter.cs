/*
 * Wraps the CAN FFT message transmit period and builds it with the title "Transmit period" and
 * milliseconds as its unit.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Fft;

public class FftTransmitPeriodParameter : LongParameterDecoratorBase
{
    public FftTransmitPeriodParameter(LongParameter parameter) : base(parameter)
    {
    }

    public new static IDeviceParameterBuilder GetBuilder()
    {
        // No factor is set, unlike the main message period, which scales by 0.001 to seconds, so
        // the unit declared for this value remains milliseconds.
        return DeviceParameterBuilders
            .Long<FftTransmitPeriodParameter>()
            .WithVariableId("CAN FFT Msg Tx Period")
            .WithTitle("Transmit period")
            .WithUnit(Unit.Millisecond);
    }
}
