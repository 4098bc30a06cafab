using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Signals;

public class CurrentValueSignal : NumericSignalDecoratorBase
{
    public CurrentValueSignal(NumericSignal numericSignal) : base(numericSignal)
    {
    }

    /// <summary>
    /// The device reports current as a float already in mA, so no factor is applied.
    /// </summary>
    public static IDeviceSignalBuilder GetBuilder()
    {
        return new NumericSignalBuilder<CurrentValueSignal>()
            .WithId("Current_ReadOut")
            .WithTitle("Current");
    }
}
