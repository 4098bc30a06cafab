using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;

/// <summary>
/// The output current the transmitter drives on an error, held in µA like the other output
/// currents and shown in mA.
/// </summary>
public class TransmitterErrorParameter : LongParameterDecoratorBase
{
    public TransmitterErrorParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<TransmitterErrorParameter>()
        .WithVariableId("Transmitter error")
        .WithTitle("Transmitter error")
        .WithNumberFormat(NumberFormat.Integer)
        .WithFactor(1 / 1000d)
        .WithUnit(Unit.Milliampere);
}
