/*
 * Maps bit index 5 of the selectable-function value onto a two-state long parameter. Reading
 * yields 1 when that flag is set and 0 otherwise. Writing rebuilds the byte from the source's raw
 * value with only that flag changed, and assigns the result as the source's scaled value.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;

public class CalculatedOverPressureDetectionModeParameter : CalculatedLongParameterDecoratorBase
{
	/// <summary>
	/// Declaration order gives MaxOutputLevel the value 0 and MinOutputLevel the value 1, matching
	/// the numbers the read delegate returns.
	/// </summary>
	public enum States
	{
		[Description("Max output level")]
		MaxOutputLevel,
		[Description("Min output level")]
		MinOutputLevel
	}

	private const ushort FunctionBitIndex = 5;

	public CalculatedOverPressureDetectionModeParameter(CalculatedLongParameter parameter)
		: base(parameter)
	{
		parameter.CalcScaledValueFunc = CalcScaledValueFunc;
		parameter.WriteScaledValueAction = WriteScaledValueAction;
	}

	private void WriteScaledValueAction(ICollection<IDeviceParameter> arg1, double scaledValue)
	{
		SelectableFunctionParameter sourceParameter = GetSourceParameter<SelectableFunctionParameter>();
		// The flag is set only when the value truncates to exactly 1; 1.0 sets it, while 0, 0.9 or
		// 2 all clear it.
		sourceParameter.ScaledValue = (double)FunctionFlagHelper.SetFlag((byte)sourceParameter.Value, (int)scaledValue == 1, FunctionBitIndex);
	}

	private double CalcScaledValueFunc(ICollection<IDeviceParameter> arg)
	{
		// A missing source or null scaled value is read as byte 0 rather than throwing.
		return FunctionFlagHelper.HasFlag((byte)(GetSourceParameter<SelectableFunctionParameter>()?.ScaledValue ?? 0.0), FunctionBitIndex) ? 1 : 0;
	}

	public new static IDeviceParameterBuilder GetBuilder()
	{
		IDeviceParameterBuilder builder = new CalculatedLongParameterBuilder<CalculatedOverPressureDetectionModeParameter>().WithSourceParameter<SelectableFunctionParameter>().WithStates<CalculatedOverPressureDetectionModeParameter.States>().WithTitle("Over pressure detection mode");
		return builder;
	}
}
