using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.ApplicationSpecificProfiles
{
    /// <summary>
    /// Decorates a device command. GetBuilder writes the locator start system command to
    /// V_SystemCommand. Its value is named nowhere in the tree, so none is set: the command writes
    /// 0, a reserved system command that a device refuses.
    /// </summary>
    public class LocatorStartCommand : CommandDecoratorBase
    {
        public LocatorStartCommand(IDeviceCommand command) : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder()
        {
            return new DeviceCommandBuilder<LocatorStartCommand>()
                .WithTitle("Locator start")
                .WithVariableId("V_SystemCommand");
        }
    }
}
