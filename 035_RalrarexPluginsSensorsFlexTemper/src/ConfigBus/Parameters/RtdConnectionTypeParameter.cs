/*
 * Describes the RTD connection parameter as a long whose values are named by the nested States
 * enum, and supplies its builder. The class wraps a LongParameter through
 * LongParameterDecoratorBase and presents it as IRtdConnectionTypeParameter. GetBuilder passes
 * States to WithStates, tying the parameter's values to that enum.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using System.ComponentModel;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters;

public class RtdConnectionTypeParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IRtdConnectionTypeParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<RtdConnectionTypeParameter>()
            .WithVariableId("InputConnectionTypeRtd")
            .WithTitle("Connection")
            .WithStates<States>();
    }

    /// <summary>
    /// No member sets a value, so C# numbers them from zero in declaration order: Wire2 is 0, Wire3
    /// is 1 and Wire4 is 2. Reordering or inserting members shifts these numbers. The Description
    /// text is the label that System.ComponentModel readers get for each member.
    /// </summary>
    public enum States
    {
        /// <summary>
        /// 2 - wire
        /// </summary>
        [Description("2 - wire")]
        Wire2,
        /// <summary>
        /// 3 - wire
        /// </summary>
        [Description("3 - wire")]
        Wire3,
        /// <summary>
        /// 4 - wire
        /// </summary>
        [Description("4 - wire")]
        Wire4,
    }
}
