using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Misc;

/// <summary>
/// Resets the taught transparent reflector. It writes the command variable of the reflector
/// position teach (TeachReflectorPositionCommand); its value is named nowhere in the tree, so none
/// is set: the command writes 0, which a device refuses.
/// </summary>
public class TransparentReflectorResetCommand(IDeviceCommand command) : CommandDecoratorBase(command), ITransparentReflectorResetCommand
{
    public static IDeviceCommandBuilder GetBuilder()
    {
        return new DeviceCommandBuilder<TransparentReflectorResetCommand>()
        {
            Title = "Reset reflector",
            VariableId = "V_LorsavoCommands",
            WithUserNotify = true
        };
    }
}
