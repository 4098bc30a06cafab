/*
 * Wraps a float-valued parameter for the lifetime minimum temperature and gives it a builder with
 * sub-index 4, the title "Minimum", a one-decimal number format and a 2000 ms update interval.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature
{
	public class TemperatureLifeTimeMinParameter : FloatParameterDecoratorBase, ITemperatureLifeTimeMinParameter
	{
		public TemperatureLifeTimeMinParameter(FloatParameter parameter)
			: base(parameter)
		{
		}

		public static IDeviceParameterBuilder GetBuilder()
		{
			return new FloatParameterBuilder<TemperatureLifeTimeMinParameter>()
			{
				Id = "V_DeviceTemperature",
				SubIndex = 4,
				UpdateIntervalMs = 2000,
				Title = "Minimum",
				NumberFormat = NumberFormat.OneDecimal,
			};
		}
	}
}
