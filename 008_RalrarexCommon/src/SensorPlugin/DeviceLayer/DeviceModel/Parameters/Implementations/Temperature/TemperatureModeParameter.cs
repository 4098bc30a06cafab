/*
 * Wraps a long-valued parameter that selects the temperature mode and builds it with a fixed
 * mapping from raw values to the nested States enum.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature
{
	public class TemperatureModeParameter : LongParameterDecoratorBase, ITemperatureModeParameter
	{
		/// <summary>
		/// Names for the raw setting values; the mapping itself is set in the builder.
		/// </summary>
		public enum States
		{
			Internal,
			External
		}

		public TemperatureModeParameter(LongParameter parameter)
			: base(parameter)
		{
		}

		public static IDeviceParameterBuilder GetBuilder()
		{
			var builder = new LongParameterBuilder<TemperatureModeParameter>
			{
				Id = "V_TemperatureSettings",
				SubIndex = 1,
			};
			// Raw value 0 maps to Internal and 1 to External; the mapping is given explicitly and
			// does not rely on the enum's implicit numbering.
			builder.States.AddRange(new List<DeviceState>
			{
				new DeviceState(0, States.Internal),
				new DeviceState(1, States.External),
			});
			return builder;
		}
	}
}
