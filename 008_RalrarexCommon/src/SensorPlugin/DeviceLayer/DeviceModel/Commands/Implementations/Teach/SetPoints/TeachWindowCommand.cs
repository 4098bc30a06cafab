using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints
{
    /// <summary>
    /// Window teach, which the switching channel group sends in its window teach section. No sensor
    /// in the tree names its command value: it writes the static teach of SP 1 (65) to
    /// V_SystemCommand, as its sibling teach commands write theirs, around which a device in window
    /// mode places the window of its teach window size.
    /// </summary>
    public class TeachWindowCommand : CommandDecoratorBase
    {
        public TeachWindowCommand(IDeviceCommand command) : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder()
        {
            return new DeviceCommandBuilder<TeachWindowCommand>()
                .WithVariableId("V_SystemCommand")
                .WithValue(65)
                .WithTitle("Teach window")
                .WithUserNotify();
        }
    }
}
