using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.CPX.Parameters;

/// <summary>
/// The device's pressure range, from its lower to its upper range value (scaled by the number of
/// decimals), as the limits of the switch points.
/// </summary>
public class CalculatedPressureRangeLimitParameter : CalculatedLongParameterDecoratorBase, ILimiterProvidingParameter
{
	public CalculatedPressureRangeLimitParameter(CalculatedLongParameter parameter)
		: base(parameter)
	{
		parameter.CalcLimiterFunc = CalcLimiterFunc;
	}

	private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> sources)
	{
		return new NumericLimiter(GetSourceParameter<LowerPressureRangeParameter>().ScaledValue,
			GetSourceParameter<UpperPressureRangeParameter>().ScaledValue);
	}

	public static IDeviceParameterBuilder GetBuilder() => new CalculatedLongParameterBuilder<CalculatedPressureRangeLimitParameter>();
}
