/*
 * Declares the pressure coefficient as a long device parameter.
 * PbsnPressureParameterUtils.GetScalingFactor uses its value as the power-of-ten exponent, so each
 * step up multiplies the scaling factor by ten.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;

public class PressureCoefficientParameter : LongParameterDecoratorBase
{
    public PressureCoefficientParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<PressureCoefficientParameter>()
            .WithVariableId("PtDec (Pressure coefficient)")
            .WithTitle("Pressure coefficient");
    }
}
