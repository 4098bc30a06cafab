/*
 * Defines the lower output-current limit as a decorated long parameter. It also supplies the
 * builder that registers it under the device variable OutputLowerCurrentLimit, shown in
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

public class OutputLowerLimitParameter : LongParameterDecoratorBase, IFlexOutputLowerLimitParameter
{
    public OutputLowerLimitParameter(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Both current-limit builders use the same 0.001 factor, so their limits are comparable. This
    /// window of 3.5 to 4 lies wholly below the 20 to 23 window of the upper limit, so any pair the
    /// two builders accept keeps lower under upper.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
        => new LongParameterBuilder<OutputLowerLimitParameter>()
            .WithVariableId("OutputLowerCurrentLimit")
            .WithTitle("Lower current limit")
            .WithUnit(Unit.Milliampere)
            .WithNumberFormat(NumberFormat.FourDecimal)
            .WithFactor(0.001f)
            .WithMaxLimit(4)
            .WithMinLimit(3.5);
}
