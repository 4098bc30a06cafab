/*
 * Pairs a decorator type with a builder factory that sets V_SystemCommand to 171, with a title and
 * user notification.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Plugins.Sensors.Conductivity.Commands
{
	public class CalibrateResistor2Command : CommandDecoratorBase, ICalibrateResistor2Command
	{
		public CalibrateResistor2Command(IDeviceCommand command) : base(command) { }

		public static IDeviceCommandBuilder GetBuilder()
		{
			// Each call starts from a fresh DeviceCommandBuilder, so separate calls do not share
			// one builder instance.
			return ((IDeviceCommandBuilder)new DeviceCommandBuilder<CalibrateResistor2Command>())
				   .WithVariableId("V_SystemCommand")
				   .WithValue(171ul)
				   .WithTitle("Calibrate resistor 2")
				   .WithUserNotify();
		}
	}
}
