/*
 * Wraps the long variable with id SerialNumber under the title Serial number, and the
 * identification group shows it as a numeric row. Only GetBuilder adds anything to the decorator
 * base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;

public class SerialNumberParameter : LongParameterDecoratorBase
{
    public SerialNumberParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<SerialNumberParameter>().WithVariableId("SerialNumber")
            .WithTitle("Serial number");
    }
}
