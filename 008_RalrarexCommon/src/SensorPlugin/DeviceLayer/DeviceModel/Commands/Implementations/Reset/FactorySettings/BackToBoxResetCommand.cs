using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;

/// <summary>
/// The IO-Link back-to-box reset: system command 131 (0x83) on V_SystemCommand.
/// </summary>
public class BackToBoxResetCommand(IDeviceCommand command) : CommandDecoratorBase(command), IBackToBoxResetCommand, IBasicResetCommand
{
    public static IDeviceCommandBuilder GetBuilder()
    {
        return new DeviceCommandBuilder<BackToBoxResetCommand>()
            .WithTitle("Back-to-box reset")
            .WithValue(131)
            .WithVariableId("V_SystemCommand")
            .WithUserNotify();
    }
}
