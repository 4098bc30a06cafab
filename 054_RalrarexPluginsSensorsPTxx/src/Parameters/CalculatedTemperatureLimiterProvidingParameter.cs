/*
 * Gives a calculated float parameter a limiter spanning the output temperatures at the lower and
 * upper range values, in either order. The constructor installs GetLimiter as the wrapped
 * parameter's limiter callback, so the range follows those two source parameters.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Plugins.Sensors.PTxx.Parameters;

public class CalculatedTemperatureLimiterProvidingParameter : CalculatedFloatParameterDecoratorBase, ICalculatedTemperatureLimiterProvidingParameter
{
	public CalculatedTemperatureLimiterProvidingParameter(CalculatedFloatParameter parameter) : base(parameter)
	{
		parameter.CalcLimiterFunc = GetLimiter;
	}

	/// <summary>
	/// Puts the smaller value first: LRV 150 and URV -50 give a limiter from -50 to 150, and equal
	/// values take the else branch.
	/// </summary>
	private INumericLimiter GetLimiter(ICollection<IDeviceParameter> arg)
	{
		var lrv = GetSourceParameter<IOutputTemperatureAtLrvParameter>();
		var urv = GetSourceParameter<IOutputTemperatureAtUrvParameter>();

		if (lrv.Value < urv.Value)
		{
			return new NumericLimiter(lrv.Value, urv.Value);
		}
		else
		{
			return new NumericLimiter(urv.Value, lrv.Value);
		}
	}

	public static IDeviceParameterBuilder GetBuilder() => new CalculatedFloatParameterBuilder<CalculatedTemperatureLimiterProvidingParameter>();
}
