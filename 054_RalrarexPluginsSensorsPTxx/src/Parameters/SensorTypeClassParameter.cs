/*
 * Defines the sensor type class parameter as a decorator over a long parameter. It maps the values
 * 0 to 4 onto named sensor classes, each with a Description text, and its static builder registers
 * the id, the title and these states.
 */
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Linearisation;
using Ralrarex.Common.Resources;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using System.ComponentModel;
using System.Resources;

namespace Ralrarex.Plugins.Sensors.PTxx.Parameters
{
	public class SensorTypeClassParameter : LongParameterDecoratorBase, ISensorTypeClassParameter
	{
		/// <summary>
		/// The enum's numeric values are the long values of the wrapped parameter. The Description
		/// attribute holds the display text.
		/// </summary>
		public enum SensorTypeStates
		{
			[Description("RTD")]
			Rtd = 0,

			[Description("TC")]
			Tc = 1,

			[Description("MV")]
			Mv = 2,

			[Description("Ohm")]
			Ohm = 3,

			[Description("Ohm Potmeter")]
			OhmPotmeter = 4,
		}

		public SensorTypeClassParameter(LongParameter parameter) : base(parameter)
		{
		}

		/// <summary>
		/// The variable id and title share the same text, and WithStates ties the allowed values to
		/// SensorTypeStates.
		/// </summary>
		public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<SensorTypeClassParameter>()
			.WithVariableId("Sensor Type Class")
			.WithTitle("Sensor Type Class")
			.WithStates<SensorTypeStates>();
	}
}
