/*
 * Wraps a long parameter as the qTeach on/off switch: GetBuilder binds it to sub-index 1 of
 * V_qTeachMode and pairs raw values 0 and 1 with the two States members.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

/// <summary>
/// Whether the device takes a qTeach (PLPxx): sub-index 1 of V_qTeachMode, the qTeach variable
/// that the Minetro models name.
/// </summary>
public class QTeachEnabledParameter : LongParameterDecoratorBase, IQTeachEnabledParameter
{
    /// <summary>
    /// Each Description supplies the text shown for a state.
    /// </summary>
    public enum States
    {
        [Description("Disabled")] Disabled,
        [Description("Enabled")] Enabled
    }

    public QTeachEnabledParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // The raw values are passed explicitly, so only 0 and 1 get a state here. For example, a
        // read of 1 maps to Enabled.
        return new LongParameterBuilder<QTeachEnabledParameter>()
            .WithVariableId("V_qTeachMode")
            .WithSubIndex(1)
            .WithTitle("qTeach")
            .WithState(0, States.Disabled)
            .WithState(1, States.Enabled);
    }
}
