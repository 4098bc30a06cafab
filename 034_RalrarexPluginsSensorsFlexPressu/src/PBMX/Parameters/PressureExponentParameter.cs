/*
 * Wraps a long device parameter that is read under the variable id "Pressure exponent".
 * PressureSignalScalingFactorParameter finds it by this type and passes it, with the pressure
 * unit, to the scaling-factor calculation.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class PressureExponentParameter : LongParameterDecoratorBase
{
    public PressureExponentParameter(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// The variable id and the title are the same text; the decorator adds no behaviour beyond the
    /// type that other parameters search for.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<PressureExponentParameter>()
            .WithVariableId("Pressure exponent")
            .WithTitle("Pressure exponent");
    }
}
