/*
 * Describes the float sensor offset parameter in ohms and supplies its builder. The class adds
 * nothing beyond wrapping a FloatParameter through FloatParameterDecoratorBase and presenting it
 * as IResistanceOffsetParameter. GetBuilder sets the variable id, title, a 0 to 7000 bound,
 * four-decimal format and the ohm unit.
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

public class ResistanceOffsetParameter(FloatParameter parameter) : FloatParameterDecoratorBase(parameter), IResistanceOffsetParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new FloatParameterBuilder<ResistanceOffsetParameter>()
            .WithVariableId("ResistanceOffset")
            .WithTitle("Sensor offset")
            .WithMaxLimit(7000d)
            .WithMinLimit(0d)
            .WithNumberFormat(NumberFormat.FourDecimal)
            .WithUnit(Unit.Ohm);
    }
}
