/*
 * Declares the numeric signal read under id "Temperature_ReadOut" and titled "Temperature". The
 * builder sets no limits or number format, so only the id and the title are configured.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Signals;

public class TemperatureValueSignal : NumericSignalDecoratorBase
{
    public TemperatureValueSignal(NumericSignal numericSignal) : base(numericSignal)
    {
    }

    public static IDeviceSignalBuilder GetBuilder()
    {
        return new NumericSignalBuilder<TemperatureValueSignal>()
            .WithId("Temperature_ReadOut")
            .WithTitle("Temperature");
    }
}
