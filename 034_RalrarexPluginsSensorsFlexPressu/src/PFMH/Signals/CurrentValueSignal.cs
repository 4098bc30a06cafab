using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Signals;

public class CurrentValueSignal : NumericSignalDecoratorBase
{
    public CurrentValueSignal(NumericSignal numericSignal) : base(numericSignal)
    {
    }

    /// <summary>
    /// The device reports current as an integer, and the factor of 0.001 scales it to the displayed
    /// value, so 4000 shows as 4.
    /// </summary>
    public static IDeviceSignalBuilder GetBuilder()
    {
        return new NumericSignalBuilder<CurrentValueSignal>()
            .WithId("Current_ReadOut")
            .WithFactor(0.001)
            .WithTitle("Current");
    }
}
