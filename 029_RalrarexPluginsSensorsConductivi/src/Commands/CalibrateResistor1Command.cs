/*
 * Builds a command that writes 170 to V_SystemCommand, titled Calibrate resistor 1 and flagged for
 * user notification.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Plugins.Sensors.Conductivity.Commands
{
	public class CalibrateResistor1Command : CommandDecoratorBase, ICalibrateResistor1Command
	{
		public CalibrateResistor1Command(IDeviceCommand command) : base(command) { }

		public static IDeviceCommandBuilder GetBuilder()
		{
			// Sibling commands use 171 and 172 for resistors 2 and 3 on the same variable id, so
			// the value alone tells them apart.
			return ((IDeviceCommandBuilder)new DeviceCommandBuilder<CalibrateResistor1Command>())
				   .WithVariableId("V_SystemCommand")
				   .WithValue(170ul)
				   .WithTitle("Calibrate resistor 1")
				   .WithUserNotify();
		}
	}
}
