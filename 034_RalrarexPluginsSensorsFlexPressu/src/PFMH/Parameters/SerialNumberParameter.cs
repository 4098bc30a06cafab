/*
 * Declares the serial number as a long parameter on variable id "SerialNumber". Like the product
 * code, it adds no behaviour of its own, and the builder sets only the id and the title, with no
 * limits.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;

public class SerialNumberParameter : LongParameterDecoratorBase
{
    public SerialNumberParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<SerialNumberParameter>()
            .WithVariableId("SerialNumber")
            .WithTitle("Serial number");
    }
}
