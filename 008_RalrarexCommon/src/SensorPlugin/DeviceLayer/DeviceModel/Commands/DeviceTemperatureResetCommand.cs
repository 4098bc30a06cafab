/*
 * Belongs with the condition-data resets in this namespace, which share V_LorsavoCommands and
 * differ only in code and title: ConditionDataResetCommand uses 1, PowerSupplyVoltageResetCommand
 * 4 and OperationTimeResetCommand 5.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.ConditionData
{
    /// <summary>
    /// Decorates a device command. GetBuilder writes code 2 to V_LorsavoCommands and notifies the
    /// user.
    /// </summary>
    public class DeviceTemperatureResetCommand : CommandDecoratorBase, IDeviceTemperatureResetCommand
    {
        public DeviceTemperatureResetCommand(IDeviceCommand command) : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder()
        {
            // Only the abbreviated title and the value 2 set this builder apart from the other
            // condition-data resets.
            return new DeviceCommandBuilder<DeviceTemperatureResetCommand>()
                .WithTitle("Device temp. reset")
                .WithValue(2)
                .WithVariableId("V_LorsavoCommands")
                .WithUserNotify();
        }
    }
}
