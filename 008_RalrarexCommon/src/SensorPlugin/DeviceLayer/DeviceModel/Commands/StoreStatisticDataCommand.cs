using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Misc
{
    /// <summary>
    /// Command to store minimum distance and maximum distance value
    /// </summary>
    public class StoreStatisticDataCommand : CommandDecoratorBase
    {
        /// <summary>
        /// Constructor for <see cref="StoreStatisticDataCommand"/>
        /// </summary>
        /// <param name="command">Command</param>
        public StoreStatisticDataCommand(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// Returns instance of <see cref="IDeviceCommandBuilder"/> for <see cref="StoreStatisticDataCommand"/>
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            // This command has no interface of its own, so it can only be looked up through its
            // class type. When executed it writes 160 to the command variable and notifies the
            // user after it runs.
            return new DeviceCommandBuilder<StoreStatisticDataCommand>()
                .WithVariableId("V_LorsavoCommands")
                .WithValue(160)
                .WithTitle("Store statistics")
                .WithUserNotify();
        }
    }
}
