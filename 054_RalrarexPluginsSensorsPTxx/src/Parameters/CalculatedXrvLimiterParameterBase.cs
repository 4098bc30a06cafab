/*
 * Base decorator for calculated float parameters whose limits depend on a range value, offering a
 * fixed minimum span of 25 and conversion from Celsius into the currently selected unit.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.MeasurementValues;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Temperature;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.PTxx.Parameters;

public class CalculatedXrvLimiterParameterBase : CalculatedFloatParameterDecoratorBase
{
	public CalculatedXrvLimiterParameterBase(CalculatedFloatParameter parameter) : base(parameter) { }

	protected float GetMinimumSpan() => 25;

	/// <summary>
	/// Reads the selected unit from the unit-selection source parameter at call time, so results
	/// follow any unit change.
	/// </summary>
	protected float ConvertFromCelsius(float temperature)
	{
		var resultUnit = GetSourceParameter<IUnitSelectionStateParameter>().GetSelectedUnit();
		return UnitConverter.ConvertUnit(temperature, Unit.Celsius, resultUnit);
	}
}
