/*
 * Describes the float cable resistance parameter for the RTD input, in ohms, and supplies its
 * builder. The class wraps a FloatParameter through FloatParameterDecoratorBase and presents it as
 * IRtdCableResistanceParameter. GetBuilder sets the variable id, title, unit, four-decimal format
 * and bounds.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters;

public class RtdCableResistanceParameter(FloatParameter parameter) : FloatParameterDecoratorBase(parameter), IRtdCableResistanceParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new FloatParameterBuilder<RtdCableResistanceParameter>()
            .WithVariableId("InputCableResistance")
            .WithTitle("Cable resistance")
            .WithUnit(Unit.Ohm)
            .WithNumberFormat(NumberFormat.FourDecimal)
            .WithMaxLimit(60d)
            .WithMinLimit(0d);
    }
}
