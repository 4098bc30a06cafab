/*
 * Supplies the low end of the signal output scale by giving CalculatedSignalOutputParameterBase
 * the calculated low pressure range as its pressure parameter, with the same source set as the
 * high-signal counterpart.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;

public class CalculatedLowSignalOutputParameter : CalculatedSignalOutputParameterBase
{
	public CalculatedLowSignalOutputParameter(CalculatedFloatParameter parameter)
		: base((CalculatedFloatParameter)parameter)
	{
	}

	protected override IFloatParameter GetPressureParameter()
	{
		return GetSourceParameter<CalculatedLowPressureRangeParameter>();
	}

	public new static IDeviceParameterBuilder GetBuilder()
	{
		// The source list matches the high-signal builder, but no minimum or maximum limit is set
		// here.
		IDeviceParameterBuilder builder = new CalculatedFloatParameterBuilder<CalculatedLowSignalOutputParameter>().WithSourceParameter<CalculatedHighPressureRangeParameter>().WithSourceParameter<CalculatedLowPressureRangeParameter>().WithSourceParameter<SignalOutputCoefficientParameter>()
			.WithSourceParameter<CalculatedZDecaOffsetParameter>()
			.WithSourceParameter<PressureUnitParameter>()
			.WithNumberFormat((NumberFormat)5)
			.WithTitle("Low signal / Full scale at");
		return builder;
	}
}
