using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;

namespace Ralrarex.Plugins.Sensors.OTxxx.Commands;

/// <summary>
/// All device commands in this plugin write to V_LorsavoCommands and differ only in the value
/// written.
/// </summary>
public class ActivateAlignmentAssistanceCommand : CommandDecoratorBase, IActivateAlignmentAssistanceCommand
{
    public ActivateAlignmentAssistanceCommand(IDeviceCommand command) : base(command)
    {
    }

    public static IDeviceCommandBuilder GetBuilder()
    {
        // Value 255 selects alignment assistance. The user is notified when it is run.
        return new DeviceCommandBuilder<ActivateAlignmentAssistanceCommand>()
            .WithVariableId("V_LorsavoCommands")
            .WithValue(255)
            .WithTitle("Activate alignment assistance")
            .WithUserNotify();
    }
}
