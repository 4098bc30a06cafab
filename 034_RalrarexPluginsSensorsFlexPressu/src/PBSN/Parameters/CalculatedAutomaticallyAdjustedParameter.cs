/*
 * Exposes one bit of the selectable-function value as an inverted boolean parameter named
 * "Automatically adjusted". The constructor installs its own read and write delegates on the
 * wrapped calculated parameter. Reading tests bit index 2 of the source's scaled value and returns
 * true when that flag is not set. Writing passes the negated input for that same bit to SetFlag
 * and stores the result back as the source's scaled value.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;

public class CalculatedAutomaticallyAdjustedParameter : CalculatedBooleanParameterDecoratorBase
{
	private const ushort FunctionBitIndex = 2;

	public CalculatedAutomaticallyAdjustedParameter(CalculatedBooleanParameter parameter)
		: base(parameter)
	{
		parameter.CalcValueFunc = CalcValueFunc;
		parameter.WriteValueAction = WriteValueAction;
	}

	private void WriteValueAction(ICollection<IDeviceParameter> arg1, bool enable)
	{
		SelectableFunctionParameter sourceParameter = GetSourceParameter<SelectableFunctionParameter>();
		// Enabling passes false as the flag value for index 2, and disabling passes true, which
		// keeps writes consistent with the inverted read.
		sourceParameter.ScaledValue = (double)FunctionFlagHelper.SetFlag((byte)sourceParameter.Value, !enable, FunctionBitIndex);
	}

	private bool CalcValueFunc(ICollection<IDeviceParameter> arg)
	{
		// A missing source or null scaled value is read as byte 0 instead of throwing.
		return !FunctionFlagHelper.HasFlag((byte)(GetSourceParameter<SelectableFunctionParameter>()?.ScaledValue ?? 0.0), FunctionBitIndex);
	}

	public new static IDeviceParameterBuilder GetBuilder()
	{
		return new CalculatedBooleanParameterBuilder<CalculatedAutomaticallyAdjustedParameter>().WithSourceParameter<SelectableFunctionParameter>().WithTitle("Automatically adjusted");
	}
}
