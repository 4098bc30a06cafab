/*
 * Defines the fast-profile device command, a decorator around a wrapped device command whose
 * builder writes value 49 to V_LorsavoCommands, titled "Set fast profile" and flagged to notify
 * the user.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;

namespace Ralrarex.Plugins.Sensors.OTxxx.Commands;

public class FastProfileCommand : CommandDecoratorBase, IFastProfileCommand
{
    public FastProfileCommand(IDeviceCommand command) : base(command)
    {
    }

    public static IDeviceCommandBuilder GetBuilder()
    {
        return new DeviceCommandBuilder<FastProfileCommand>()
            .WithVariableId("V_LorsavoCommands")
            .WithValue(49)
            .WithTitle("Set fast profile")
            .WithUserNotify();
    }
}
