/*
 * Wraps a float-valued parameter for the lifetime maximum temperature and gives it a builder with
 * sub-index 5, the title "Maximum", a one-decimal number format and a 2000 ms update interval.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature
{
	public class TemperatureLifeTimeMaxParameter : FloatParameterDecoratorBase, ITemperatureLifeTimeMaxParameter
	{
		public TemperatureLifeTimeMaxParameter(FloatParameter parameter)
			: base(parameter)
		{
		}

		public static IDeviceParameterBuilder GetBuilder()
		{
			return new FloatParameterBuilder<TemperatureLifeTimeMaxParameter>()
			{
				Id = "V_DeviceTemperature",
				SubIndex = 5,
				UpdateIntervalMs = 2000,
				Title = "Maximum",
				NumberFormat = NumberFormat.OneDecimal,
			};
		}
	}
}
