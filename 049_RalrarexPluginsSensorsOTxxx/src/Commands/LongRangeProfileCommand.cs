/*
 * Defines the long-range-profile device command, a decorator around a wrapped device command whose
 * builder writes value 50 to V_LorsavoCommands, titled "Set long range profile" and flagged to
 * notify the user.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;

namespace Ralrarex.Plugins.Sensors.OTxxx.Commands;

public class LongRangeProfileCommand : CommandDecoratorBase, ILongRangeProfileCommand
{
    public LongRangeProfileCommand(IDeviceCommand command) : base(command)
    {
    }

    public static IDeviceCommandBuilder GetBuilder()
    {
        return new DeviceCommandBuilder<LongRangeProfileCommand>()
            .WithVariableId("V_LorsavoCommands")
            .WithValue(50)
            .WithTitle("Set long range profile")
            .WithUserNotify();
    }
}
