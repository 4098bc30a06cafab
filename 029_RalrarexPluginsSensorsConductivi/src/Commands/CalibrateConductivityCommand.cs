/*
 * Defines a command whose builder sets the variable V_SystemCommand to 161, with a title and user
 * notification.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Plugins.Sensors.Conductivity.Commands
{
	public class CalibrateConductivityCommand : CommandDecoratorBase, ICalibrateConductivityCommand
	{
		public CalibrateConductivityCommand(IDeviceCommand command) : base(command) { }

		public static IDeviceCommandBuilder GetBuilder()
		{
			// The cast makes the chain use the interface's methods, and the value 161 is what
			// separates this command from sibling commands that share the same variable id.
			return ((IDeviceCommandBuilder)new DeviceCommandBuilder<CalibrateConductivityCommand>())
				   .WithVariableId("V_SystemCommand")
				   .WithValue(161ul)
				   .WithTitle("Calibrate conductivity")
				   .WithUserNotify();
		}
	}
}
