/*
 * Wraps the long variable whose id names it ZDeca, the zero offset output signal, and gives it
 * PressureUnitParameter as its unit source. The output settings group lists it among its relevant
 * parameters.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;

public class ZDecaOffsetParameter : LongParameterDecoratorBase
{
    public ZDecaOffsetParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // No title is set, so the variable id is the only name given.
        return new LongParameterBuilder<ZDecaOffsetParameter>()
            .WithVariableId("ZDeca (Zero offset output signal)").WithUnitProvidingParameter<PressureUnitParameter>();
    }
}
