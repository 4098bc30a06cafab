using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic;

namespace Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions;

/// <summary>
/// Adds the dynamic teach (start and stop) and the commands that apply or cancel a two-point teach.
/// </summary>
public class DynamicAndTwoPointTeachAddition : DeviceModelAdditionBase
{
    public override void AttachCommands()
    {
        AttachCommand<DynamicTeachStartCommand>();
        AttachCommand<DynamicTeachStopCommand>();
        AttachCommand<ApplyTeachCommand>();
        AttachCommand<CancelTeachCommand>();
    }
}
