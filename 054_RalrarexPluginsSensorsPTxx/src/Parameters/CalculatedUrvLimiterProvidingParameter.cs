/*
 * Gives a calculated float parameter a limiter derived from the output temperature at the lower
 * range value, through the base class's GetLimiterForParameter. The constructor assigns GetLimiter
 * as the wrapped parameter's limiter callback, replacing any callback it held before.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Temperature;

namespace Ralrarex.Plugins.Sensors.PTxx.Parameters;

public class CalculatedUrvLimiterProvidingParameter : CalculatedCurrentLimiterParameterBase, ICalculatedUrvLimiterProvidingParameter
{
	public CalculatedUrvLimiterProvidingParameter(CalculatedFloatParameter parameter)
		: base(parameter)
	{
		parameter.CalcLimiterFunc = GetLimiter;
	}

	/// <summary>
	/// Looks up the LRV source parameter on each call, so the limiter follows that parameter's
	/// current value.
	/// </summary>
	private INumericLimiter GetLimiter(ICollection<IDeviceParameter> arg)
	{
		var lrv = GetSourceParameter<IOutputTemperatureAtLrvParameter>();

		return GetLimiterForParameter(lrv);
	}

	public static IDeviceParameterBuilder GetBuilder() => new CalculatedFloatParameterBuilder<CalculatedUrvLimiterProvidingParameter>();
}
