/*
 * Describes the long-valued RTD type parameter and supplies its builder. The class wraps a
 * LongParameter through LongParameterDecoratorBase and presents it as IRtdBaseValueParameter.
 */
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters;

public class RtdBaseValueParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IRtdBaseValueParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Only the variable id and title are set. Unlike the other parameters in this folder, no
        // unit, number format, limits or named states are given, so nothing here restricts which
        // long values the parameter takes.
        return new LongParameterBuilder<RtdBaseValueParameter>()
            .WithVariableId("RtdBaseValue")
            .WithTitle("RTD type");
    }
}
