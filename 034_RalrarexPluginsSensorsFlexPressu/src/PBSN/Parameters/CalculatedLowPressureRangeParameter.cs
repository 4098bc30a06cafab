/*
 * Presents the device's low pressure range as a float in the selected pressure unit, using the
 * shared scaling in CalculatedOutputParameterBase with LowPressureRangeParameter as the raw value.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;

public class CalculatedLowPressureRangeParameter : CalculatedOutputParameterBase
{
	public CalculatedLowPressureRangeParameter(CalculatedFloatParameter parameter)
		: base((CalculatedFloatParameter)parameter)
	{
	}

	public override ILongParameter GetDependentParameter()
	{
		return GetSourceParameter<LowPressureRangeParameter>();
	}

	public static IDeviceParameterBuilder GetBuilder()
	{
		// Unlike the high-range builder, no minimum or maximum limit is set, so the scaled value
		// is not bounded here.
		IDeviceParameterBuilder builder = new CalculatedFloatParameterBuilder<CalculatedLowPressureRangeParameter>().WithSourceParameter<LowPressureRangeParameter>().WithSourceParameter<PressureUnitParameter>().WithSourceParameter<PressureCoefficientParameter>()
			.WithNumberFormat((NumberFormat)5)
			.WithTitle("Low pressure range");
		return builder;
	}
}
