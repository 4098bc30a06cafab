/*
 * Defines the command for media point 1, whose builder sets V_SystemCommand to 163 with a title
 * and user notification.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Plugins.Sensors.Conductivity.Commands
{
	public class MeasureMediaPoint1Command : CommandDecoratorBase, IMeasureMediaPoint1Command
	{
		/// <summary>
		/// Forwards the wrapped command to the decorator base, and points 2 and 3 use the same
		/// pattern with values 164 and 165.
		/// </summary>
		public MeasureMediaPoint1Command(IDeviceCommand command) : base(command) { }

		public static IDeviceCommandBuilder GetBuilder()
		{
			return ((IDeviceCommandBuilder)new DeviceCommandBuilder<MeasureMediaPoint1Command>())
				   .WithVariableId("V_SystemCommand")
				   .WithValue(163ul)
				   .WithTitle("Measure media pt 1")
				   .WithUserNotify();
		}
	}
}
