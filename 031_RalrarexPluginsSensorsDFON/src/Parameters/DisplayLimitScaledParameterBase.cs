/*
 * Converts one display limit parameter between its raw device value and a scaled value. It does
 * this by linear mapping between the input current range and the output current range, read from
 * four source parameters. The constructor installs value, unit, write and limiter callbacks on the
 * wrapped CalculatedLongParameter. Reads map the raw value forward and multiply it by Factor.
 * Writes multiply the entered value by 1000, map it back and store it truncated to long, but only
 * while the target limit is in sync with the device.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.DFON.Parameters;

public class DisplayLimitScaledParameterBase : CalculatedLongParameterDecoratorBase
{
	protected ILongParameter _sourceParameter;

	public DisplayLimitScaledParameterBase(CalculatedLongParameter parameter) : base(parameter)
	{
		parameter.CalcScaledValueFunc = CalcScaledValueFunc;
		parameter.CalcUnitFunc = CalcUnitFunc;
		parameter.WriteScaledValueAction = WriteScaledValueAction;
		parameter.CalcLimiterFunc = GetLimiter;
	}

	/// <summary>
	/// The range is fixed at -99999 to 99999 and does not depend on the parameter collection passed
	/// in.
	/// </summary>
	private INumericLimiter GetLimiter(ICollection<IDeviceParameter> arg)
	{
		return new NumericLimiter(-99999, 99999);
	}

	/// <summary>
	/// Checks in a fixed order: error low, error high, warning low, then warning high. The first
	/// one present wins, and null is returned when none is present.
	/// </summary>
	private ILongParameter GetDependingParameter()
	{
		if (HasSourceParameter<IDisplayErrorLowLimitParameter>())
		{
			return GetSourceParameter<IDisplayErrorLowLimitParameter>();
		}

		if (HasSourceParameter<IDisplayErrorHighLimitParameter>())
		{
			return GetSourceParameter<IDisplayErrorHighLimitParameter>();
		}

		if (HasSourceParameter<IDisplayWarningLowLimitParameter>())
		{
			return GetSourceParameter<IDisplayWarningLowLimitParameter>();
		}

		if (HasSourceParameter<IDisplayWarningHighLimitParameter>())
		{
			return GetSourceParameter<IDisplayWarningHighLimitParameter>();
		}

		return null;
	}

	private void WriteScaledValueAction(ICollection<IDeviceParameter> parameters, double unscaledValue)
	{
		var inputCurrentMinParameter =
			GetSourceParameter<InputCurrentMinParameter>();
		var inputCurrentMaxParameter =
			GetSourceParameter<InputCurrentMaxParameter>();
		var outputCurrentMinParameter =
			GetSourceParameter<OutputCurrentMinParameter>();
		var outputCurrentMaxParameter =
			GetSourceParameter<OutputCurrentMaxParameter>();

		// Example: with inputs 0..10000 and outputs 4000..20000, an entered 12 becomes 12000, then
		// 0 + (8000/16000)·10000 = 5000.
		var output = (long)ReverseInterpolateRange(unscaledValue * 1000, inputCurrentMinParameter.Value,
		                                           inputCurrentMaxParameter.Value, outputCurrentMinParameter.Value,
		                                           outputCurrentMaxParameter.Value);

		var source = GetDependingParameter();

		// A write made while the target is in any other state is dropped without notice.
		if (source.VariableState != VariableState.SyncWithDevice)
		{
			return;
		}

		source.Value = output;
	}

	private Unit CalcUnitFunc(ICollection<IDeviceParameter> arg)
	{
		// Falls back to milliampere when no output unit parameter is among the sources.
		if (!HasSourceParameter<DisplayOutputUnitParameter>())
		{
			return Unit.Milliampere;
		}

		return GetSourceParameter<DisplayOutputUnitParameter>().Unit;
	}

	private double CalcScaledValueFunc(ICollection<IDeviceParameter> arg)
	{
		var inputCurrentMinParameter =
			GetSourceParameter<InputCurrentMinParameter>();
		var inputCurrentMaxParameter =
			GetSourceParameter<InputCurrentMaxParameter>();
		var outputCurrentMinParameter =
			GetSourceParameter<OutputCurrentMinParameter>();
		var outputCurrentMaxParameter =
			GetSourceParameter<OutputCurrentMaxParameter>();


		var output = InterpolateRange(GetDependingParameter().Value, inputCurrentMinParameter.Value,
		                              inputCurrentMaxParameter.Value, outputCurrentMinParameter.Value,
		                              outputCurrentMaxParameter.Value);
		// Example: a raw 5000 with the ranges above gives 12000 before Factor is applied.
		return output * Factor;
	}

	private static double ReverseInterpolateRange(double output, double inMin, double inMax,
	                                              double outMin, double outMax)
	{
		// This inverts InterpolateRange. If outMax equals outMin, the double division gives
		// infinity or NaN rather than throwing.
		return inMin + (output - outMin) / (outMax - outMin) * (inMax - inMin);
	}

	private static double InterpolateRange(double input, double inMin, double inMax, double outMin,
	                                       double outMax)
	{
		// Example: 5000 in 0..10000 mapped onto 4000..20000 gives 4000 + 0.5·16000 = 12000.
		return outMin + (input - inMin) / (inMax - inMin) * (outMax - outMin);
	}
}
