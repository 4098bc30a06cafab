/*
 * Builds the sensor type text from three source parameters: the lower and upper range values,
 * formatted with the number of decimals the device reports, followed by the upper value's unit.
 * The constructor hands the calculation to the wrapped calculated parameter, which passes in its
 * sources.
 */
using System.Collections.Generic;
using System.Globalization;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.CPX.Parameters;

/// <summary>
/// The sensor type as its pressure range: lower to upper range value with the device's number of
/// decimals.
/// </summary>
public class SensorTypeCalculatedStringParameter : CalculatedStringParameterDecoratorBase
{
	public SensorTypeCalculatedStringParameter(CalculatedStringParameter parameter)
		: base(parameter)
	{
		parameter.CalcValueFunc = CalcValueFunc;
	}

	private string CalcValueFunc(ICollection<IDeviceParameter> sources)
	{
		// Forms a standard numeric format such as "F2" for two decimals; the invariant culture
		// keeps the digit plain.
		var format = "F" + GetSourceParameter<NumberOfDecimalsParameter>().Value.ToString(CultureInfo.InvariantCulture);
		var lower = GetSourceParameter<LowerPressureRangeParameter>();
		var upper = GetSourceParameter<UpperPressureRangeParameter>();
		// Example: lower 0, upper 10 and 2 decimals give "0.00 ... 10.00" plus the unit
		// description, with the current culture's decimal separator.
		return $"{lower.ScaledValue.ToString(format, CultureInfo.CurrentCulture)} ... {upper.ScaledValue.ToString(format, CultureInfo.CurrentCulture)} {upper.Unit.GetDescription()}";
	}

	public static IDeviceParameterBuilder GetBuilder() => new CalculatedStringParameterBuilder<SensorTypeCalculatedStringParameter>()
		.WithTitle("Sensor type");
}
