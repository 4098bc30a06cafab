/*
 * Describes the device's float parameter for resistance at the lower range value and supplies a
 * builder for it. The class wraps a FloatParameter through FloatParameterDecoratorBase and
 * presents it as IResistanceLrvParameter. The static GetBuilder configures the variable id, title,
 * ohm unit, three-decimal format and a 0 to 7000 bound.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters;

public class ResistanceLrvParameter(FloatParameter parameter) : FloatParameterDecoratorBase(parameter), IResistanceLrvParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // The type argument is this class, so the builder is tied to this decorator type. The
        // chain returns the configured builder typed only as IDeviceParameterBuilder, which keeps
        // callers independent of the float-specific builder type.
        return new FloatParameterBuilder<ResistanceLrvParameter>()
            .WithVariableId("InputValueLrvOhm")
            .WithTitle("Resistance at 4 mA (LRV)")
            .WithUnit(Unit.Ohm)
            .WithNumberFormat(NumberFormat.ThreeDecimal)
            .WithMaxLimit(7000d)
            .WithMinLimit(0d);
    }
}
