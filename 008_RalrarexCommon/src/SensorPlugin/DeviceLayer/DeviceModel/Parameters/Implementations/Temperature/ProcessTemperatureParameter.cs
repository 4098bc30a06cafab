/*
 * Wraps a float-valued device parameter for the process temperature and gives it a static builder
 * that sets its variable id, sub-index 1, title, Celsius unit and a 2000 ms update interval.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature
{
	public class ProcessTemperatureParameter : FloatParameterDecoratorBase, IProcessTemperatureParameter
	{
		public ProcessTemperatureParameter(FloatParameter parameter)
			: base(parameter)
		{
		}

		/// <summary>
		/// Returns a new builder on each call; the type argument names this class as the decorator
		/// the builder is for.
		/// </summary>
		public static IDeviceParameterBuilder GetBuilder()
		{
			return new FloatParameterBuilder<ProcessTemperatureParameter>()
			{
				Id = "V_ProcessTemperature",
				SubIndex = 1,
				Title = "Process temperature",
				Unit = Unit.Celsius,
				UpdateIntervalMs = 2000,
			};
		}
	}
}
