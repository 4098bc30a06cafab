/*
 * Describes the float parameter for resistance at the upper range value and supplies its builder.
 * It mirrors the LRV parameter in unit, three-decimal format and 0 to 7000 bound. It differs only
 * in variable id, title and the IResistanceUrvParameter interface it presents over the wrapped
 * FloatParameter.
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

public class ResistanceUrvParameter(FloatParameter parameter) : FloatParameterDecoratorBase(parameter), IResistanceUrvParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new FloatParameterBuilder<ResistanceUrvParameter>()
            .WithVariableId("InputValueUrvOhm")
            .WithTitle("Resistance at 20 mA (URV)")
            .WithUnit(Unit.Ohm)
            .WithNumberFormat(NumberFormat.ThreeDecimal)
            .WithMaxLimit(7000d)
            .WithMinLimit(0d);
    }
}
