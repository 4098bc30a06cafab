/*
 * Defines the command that resets all sensor offsets by writing 162 to V_SystemCommand, with a
 * title and user notification.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Plugins.Sensors.Conductivity.Commands
{
	public class ResetAllOffsetsCommand : CommandDecoratorBase, IResetAllOffsetsCommand
	{
		public ResetAllOffsetsCommand(IDeviceCommand command) : base(command) { }

		public static IDeviceCommandBuilder GetBuilder()
		{
			// Value 162 sits between conductivity calibration at 161 and media point 1 at 163
			// among the sibling commands.
			return ((IDeviceCommandBuilder)new DeviceCommandBuilder<ResetAllOffsetsCommand>())
				   .WithVariableId("V_SystemCommand")
				   .WithValue(162ul)
				   .WithTitle("Reset all sensor offsets")
				   .WithUserNotify();
		}
	}
}
