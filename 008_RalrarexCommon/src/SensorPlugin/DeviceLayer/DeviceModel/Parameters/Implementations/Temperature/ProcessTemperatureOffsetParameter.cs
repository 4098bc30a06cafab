/*
 * Wraps a long-valued device parameter for the process temperature offset and gives it a static
 * builder that sets its variable id, display title, Celsius unit and sub-index 11.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature
{
	public class ProcessTemperatureOffsetParameter : LongParameterDecoratorBase, IProcessTemperatureOffsetParameter
	{
		public ProcessTemperatureOffsetParameter(LongParameter parameter)
			: base(parameter)
		{
		}

		/// <summary>
		/// Returns a new builder on each call, so one caller's changes to it do not reach another
		/// caller's builder.
		/// </summary>
		public static IDeviceParameterBuilder GetBuilder()
		{
			return new LongParameterBuilder<ProcessTemperatureOffsetParameter>()
			{
				Id = "V_ProcessValueOffset",
				Title = "Process temp. offset",
				Unit = Unit.Celsius,
				SubIndex = 11,
			};
		}
	}
}
