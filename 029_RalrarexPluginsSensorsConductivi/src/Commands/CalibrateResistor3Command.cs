/*
 * Supplies the command type and builder for value 172 on V_SystemCommand, the third of the
 * resistor calibration commands.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Plugins.Sensors.Conductivity.Commands
{
	public class CalibrateResistor3Command : CommandDecoratorBase, ICalibrateResistor3Command
	{
		/// <summary>
		/// The constructor only forwards the wrapped command to CommandDecoratorBase and adds no
		/// fields, so the type differs from its siblings only in its builder settings and
		/// interface.
		/// </summary>
		public CalibrateResistor3Command(IDeviceCommand command) : base(command) { }

		public static IDeviceCommandBuilder GetBuilder()
		{
			return ((IDeviceCommandBuilder)new DeviceCommandBuilder<CalibrateResistor3Command>())
				   .WithVariableId("V_SystemCommand")
				   .WithValue(172ul)
				   .WithTitle("Calibrate resistor 3")
				   .WithUserNotify();
		}
	}
}
