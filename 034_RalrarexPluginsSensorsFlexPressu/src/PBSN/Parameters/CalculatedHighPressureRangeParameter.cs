/*
 * Presents the device's high pressure range as a float in the selected pressure unit. Scaling and
 * unit come from CalculatedOutputParameterBase, and this class only names
 * HighPressureRangeParameter as the raw value to scale.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;

public class CalculatedHighPressureRangeParameter : CalculatedOutputParameterBase
{
	public CalculatedHighPressureRangeParameter(CalculatedFloatParameter parameter)
		: base((CalculatedFloatParameter)parameter)
	{
	}

	public override ILongParameter GetDependentParameter()
	{
		return GetSourceParameter<HighPressureRangeParameter>();
	}

	public static IDeviceParameterBuilder GetBuilder()
	{
		// The unit and coefficient sources must be registered here because the base class's
		// scaled-value and unit delegates fetch them with GetSourceParameter; the value is bounded
		// to 0–300.
		IDeviceParameterBuilder builder = new CalculatedFloatParameterBuilder<CalculatedHighPressureRangeParameter>().WithSourceParameter<HighPressureRangeParameter>().WithSourceParameter<PressureUnitParameter>()
			.WithSourceParameter<PressureCoefficientParameter>()
			.WithNumberFormat((NumberFormat)5)
			.WithMinLimit(0.0)
			.WithMaxLimit(300.0)
			.WithTitle("High pressure range");
		return builder;
	}
}
