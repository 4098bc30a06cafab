/*
 * Declares the command that finalizes media calibration, built by setting V_SystemCommand to 167
 * with a title and user notification.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Plugins.Sensors.Conductivity.Commands
{
	public class FinalizeCalibrateMediaCommand : CommandDecoratorBase, IFinalizeCalibrateMediaCommand
	{
		public FinalizeCalibrateMediaCommand(IDeviceCommand command) : base(command) { }

		public static IDeviceCommandBuilder GetBuilder()
		{
			// Value 167 follows the media point commands, which use 163 to 165, and is below the
			// resistor range of 170 to 173.
			return ((IDeviceCommandBuilder)new DeviceCommandBuilder<FinalizeCalibrateMediaCommand>())
				   .WithVariableId("V_SystemCommand")
				   .WithValue(167ul)
				   .WithTitle("Finalize calibrate media")
				   .WithUserNotify();
		}
	}
}
