/*
 * Wraps the long-valued PGN of the CAN main message and builds it with only a variable id and the
 * title "PGN". No number format is set, unlike the FFT PGN parameters, which request hexadecimal.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Can;

public class MainMessagePgnParameter : LongParameterDecoratorBase
{
    public MainMessagePgnParameter(LongParameter parameter) : base(parameter)
    {
    }

    public new static IDeviceParameterBuilder GetBuilder()
    {
        return DeviceParameterBuilders
            .Long<MainMessagePgnParameter>()
            .WithVariableId("CAN Main Msg PGN")
            .WithTitle("PGN");
    }
}
