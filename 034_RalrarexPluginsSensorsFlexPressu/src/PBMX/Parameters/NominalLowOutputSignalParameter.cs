/*
 * Declares the nominal zero-point output signal as a long parameter shown with four decimals and a
 * 0.001 factor. These settings match those of NominalHighOutputSignalParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class NominalLowOutputSignalParameter: LongParameterDecoratorBase
{
    public NominalLowOutputSignalParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<NominalLowOutputSignalParameter>()
            .WithVariableId("Nominal zero output signal point")
            .WithTitle("Signal at low pressure")
            .WithNumberFormat(NumberFormat.FourDecimal)
            .WithFactor(0.001);
    }
}
