/*
 * Defines the upper output-current limit as a decorated long parameter. It also supplies the
 * builder that registers it under the device variable OutputUpperCurrentLimit, shown in
 * milliamperes with four decimals.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Exceptions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters;

public class OutputUpperLimitParameter : LongParameterDecoratorBase, IFlexOutputUpperLimitParameter
{
    public OutputUpperLimitParameter(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// This builder uses the same 0.001 factor as the lower-limit builder, so both are on one
    /// scale. Its window of 20 to 23 sits wholly above the lower limit's 3.5 to 4, so no accepted
    /// upper value can fall under an accepted lower one.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
        => new LongParameterBuilder<OutputUpperLimitParameter>()
            .WithVariableId("OutputUpperCurrentLimit")
            .WithTitle("Upper current limit")
            .WithUnit(Unit.Milliampere)
            .WithNumberFormat(NumberFormat.FourDecimal)
            .WithFactor(0.001f)
            .WithMaxLimit(23)
            .WithMinLimit(20);
}
