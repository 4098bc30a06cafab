/*
 * Shows the message held by DisplayHighLimitMessageParameter as a calculated string titled "High
 * limit message". Trailing NUL characters are removed on both read and write. The constructor
 * installs three callbacks on the wrapped CalculatedStringParameter, so reads, writes and the
 * length limit all go through one cached source parameter.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;

namespace Ralrarex.Plugins.Sensors.DFON.Parameters;

public class
	DisplayHighErrorIndicationCalculatedParameter : CalculatedStringParameterDecoratorBase
{
	private IStringParameter _stringParameter;

	public DisplayHighErrorIndicationCalculatedParameter(CalculatedStringParameter parameter) :
		base(parameter)
	{
		parameter.CalcMaxLengthFunc = CalcMaxLengthFunc;
		parameter.CalcValueFunc = CalcValueFunc;
		parameter.WriteValueAction = WriteValueAction;
	}

	/// <summary>
	/// The source is looked up on first access and then reused through the field.
	/// </summary>
	private IStringParameter StringParameter =>
		_stringParameter ??= GetSourceParameter<DisplayHighLimitMessageParameter>();

	private void WriteValueAction(ICollection<IDeviceParameter> parameterCollection, string inputString)
	{
		// Only trailing NULs are stripped before storing, so "HIGH\0\0" is stored as "HIGH" and
		// NULs inside the text stay.
		StringParameter.Value = inputString.TrimEnd('\0');
	}

	private string CalcValueFunc(ICollection<IDeviceParameter> parameterCollection)
	{
		return StringParameter.Value.TrimEnd('\0');
	}

	private int CalcMaxLengthFunc(ICollection<IDeviceParameter> parameterCollection)
	{
		// Reports one character fewer than the source allows, so a source maximum of 16 gives 15.
		return StringParameter.GetMaxLength() - 1;
	}

	public static IDeviceParameterBuilder GetBuilder()
	{
		return ParameterBuilderExtensions
		       .WithTitle(
			       new CalculatedStringParameterBuilder<DisplayHighErrorIndicationCalculatedParameter>(),
			       "High limit message");
	}
}
