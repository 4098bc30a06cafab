using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Misc;

namespace Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions;

/// <summary>
/// Adds the reflector position teach under the title the variant gives it.
/// </summary>
public class ReflectorTeachAddition : DeviceModelAdditionBase
{
    public ReflectorTeachAddition(string title)
    {
        _title = title;
    }

    public override void AttachCommands()
    {
        AttachCommand<TeachReflectorPositionCommand>().WithTitle(_title);
    }

    #region Private fields

    private readonly string _title;

    #endregion
}
