/*
 * Wraps the long variable whose id describes it as GCof, the output signal span divided by 10000,
 * and takes its unit from PressureUnitParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;

public class SignalOutputCoefficientParameter : LongParameterDecoratorBase
{
    public SignalOutputCoefficientParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Like ZDecaOffsetParameter, this builder sets no title, so only the variable id
        // identifies the parameter here.
        return new LongParameterBuilder<SignalOutputCoefficientParameter>()
            .WithVariableId("GCof (Output signal span / 10000)")
            .WithUnitProvidingParameter<PressureUnitParameter>();
    }
}
