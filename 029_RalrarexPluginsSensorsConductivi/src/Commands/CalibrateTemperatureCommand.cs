/*
 * Defines the temperature calibration command and a builder that writes 160 to V_SystemCommand,
 * the lowest value among these sibling commands.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Plugins.Sensors.Conductivity.Commands
{
	public class CalibrateTemperatureCommand : CommandDecoratorBase, ICalibrateTemperatureCommand
	{
		public CalibrateTemperatureCommand(IDeviceCommand command) : base(command) { }

		public static IDeviceCommandBuilder GetBuilder()
		{
			// As in all the sibling builders, the chain ends with WithUserNotify after the title.
			return ((IDeviceCommandBuilder)new DeviceCommandBuilder<CalibrateTemperatureCommand>())
				   .WithVariableId("V_SystemCommand")
				   .WithValue(160ul)
				   .WithTitle("Calibrate temperature")
				   .WithUserNotify();
		}
	}
}
