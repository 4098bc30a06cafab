/*
 * Wraps the CAN main message transmit period and builds it as a value in seconds shown with two
 * decimals.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Can;

public class MainMessagePeriodParameter : LongParameterDecoratorBase
{
    public MainMessagePeriodParameter(LongParameter parameter) : base(parameter)
    {
    }

    public new static IDeviceParameterBuilder GetBuilder()
    {
        // The factor scales the stored millisecond count into the seconds shown, so 1500 times
        // 0.001 appears as 1.50 and 250 appears as 0.25.
        return DeviceParameterBuilders
            .Long<MainMessagePeriodParameter>()
            .WithVariableId("CAN Main Msg Tx Period")
            .WithTitle("Period")
            .WithFactor(0.001) // accepts milliseconds
            .WithUnit(Unit.Second)
            .WithNumberFormat(NumberFormat.TwoDecimal);
    }
}
