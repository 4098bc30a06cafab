/*
 * Supplies the high end of the signal output scale by giving CalculatedSignalOutputParameterBase
 * the calculated high pressure range as its pressure parameter. The builder registers the sources
 * the calculation can draw on and fixes format, limits and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;

public class CalculatedHighSignalOutputParameter : CalculatedSignalOutputParameterBase
{
	public CalculatedHighSignalOutputParameter(CalculatedFloatParameter parameter)
		: base((CalculatedFloatParameter)parameter)
	{
	}

	protected override IFloatParameter GetPressureParameter()
	{
		return GetSourceParameter<CalculatedHighPressureRangeParameter>();
	}

	public new static IDeviceParameterBuilder GetBuilder()
	{
		// Both calculated ranges are registered, in the same order as in the low-signal builder,
		// with coefficient, offset and unit; the value is bounded to 0–300.
		IDeviceParameterBuilder builder = new CalculatedFloatParameterBuilder<CalculatedHighSignalOutputParameter>().WithSourceParameter<CalculatedHighPressureRangeParameter>().WithSourceParameter<CalculatedLowPressureRangeParameter>().WithSourceParameter<SignalOutputCoefficientParameter>()
			.WithSourceParameter<CalculatedZDecaOffsetParameter>()
			.WithSourceParameter<PressureUnitParameter>()
			.WithNumberFormat((NumberFormat)5)
			.WithMinLimit(0.0)
			.WithMaxLimit(300.0)
			.WithTitle("High signal / Full scale at");
		return builder;
	}
}
