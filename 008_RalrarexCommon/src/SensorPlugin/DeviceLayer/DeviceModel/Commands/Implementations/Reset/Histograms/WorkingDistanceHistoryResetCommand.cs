using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.Histograms;

/// <summary>
/// Resets an encoder's working distance history (plugin 033): like the distance histogram reset,
/// code 16, on the command variable the plugin's preset command names.
/// </summary>
public class WorkingDistanceHistoryResetCommand(IDeviceCommand command) : CommandDecoratorBase(command), IWorkingDistanceHistoryResetCommand
{
    public static IDeviceCommandBuilder GetBuilder()
    {
        return new DeviceCommandBuilder<WorkingDistanceHistoryResetCommand>()
            .WithTitle("Working distance history reset")
            .WithValue(16)
            .WithVariableId("V_LorsavoCommand")
            .WithUserNotify();
    }
}
