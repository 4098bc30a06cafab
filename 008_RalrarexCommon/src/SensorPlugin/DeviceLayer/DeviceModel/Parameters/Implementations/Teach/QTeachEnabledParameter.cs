using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

/// <summary>
/// Whether the device takes a qTeach (PLPxx). The tree names no variable of it: the builder gives
/// its title and its two states only, so a model that attaches it binds no variable.
/// </summary>
public class QTeachEnabledParameter : LongParameterDecoratorBase, IQTeachEnabledParameter
{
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
        return new LongParameterBuilder<QTeachEnabledParameter>()
            .WithTitle("qTeach")
            .WithState(0, States.Disabled)
            .WithState(1, States.Enabled);
    }
}
