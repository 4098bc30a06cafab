/*
 * Defines the standard-profile device command, a decorator around a wrapped device command whose
 * builder writes value 48 to V_LorsavoCommands, titled "Set standard profile" and flagged to
 * notify the user.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;

namespace Ralrarex.Plugins.Sensors.OTxxx.Commands;

public class StandardProfileCommand : CommandDecoratorBase, IStandardProfileCommand
{
    public StandardProfileCommand(IDeviceCommand command) : base(command)
    {
    }

    public static IDeviceCommandBuilder GetBuilder()
    {
        return new DeviceCommandBuilder<StandardProfileCommand>()
            .WithVariableId("V_LorsavoCommands")
            .WithValue(48)
            .WithTitle("Set standard profile")
            .WithUserNotify();
    }
}
