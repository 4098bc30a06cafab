/*
 * Declares the command with value 173 on V_SystemCommand, whose title is the general Finalize
 * calibration rather than one naming resistors.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Plugins.Sensors.Conductivity.Commands
{
	public class FinalizeCalibrateResistorCommand : CommandDecoratorBase, IFinalizeCalibrateResistorCommand
	{
		public FinalizeCalibrateResistorCommand(IDeviceCommand command) : base(command) { }

		public static IDeviceCommandBuilder GetBuilder()
		{
			// 173 is the highest value here and follows the three resistor calibration commands at
			// 170, 171 and 172.
			return ((IDeviceCommandBuilder)new DeviceCommandBuilder<FinalizeCalibrateResistorCommand>())
				   .WithVariableId("V_SystemCommand")
				   .WithValue(173ul)
				   .WithTitle("Finalize calibration")
				   .WithUserNotify();
		}
	}
}
