/*
 * Defines the sensor type parameter as a decorator over a long parameter, with a static builder
 * that sets its variable id and title.
 */
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces;
using Ralrarex.Common.Resources;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using System.Resources;

namespace Ralrarex.Plugins.Sensors.PTxx.Parameters
{
	public class SensorTypeParameter : LongParameterDecoratorBase, ISensorTypeParameter
	{
		public SensorTypeParameter(LongParameter parameter) : base(parameter)
		{
		}

		/// <summary>
		/// No states are registered, unlike the sensor type class builder.
		/// </summary>
		public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<SensorTypeParameter>()
			   .WithVariableId("Sensor Type")
			   .WithTitle("Sensor Type");
	}
}
