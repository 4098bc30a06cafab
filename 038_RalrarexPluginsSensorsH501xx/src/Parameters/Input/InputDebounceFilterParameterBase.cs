/*
 * Holds the debounce States codes shared by the numbered filter parameter classes, which reach
 * them through using static.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;

public class InputDebounceFilterParameterBase : LongParameterDecoratorBase
{
	/// <summary>
	/// The codes run from 4 to 8 and are not millisecond counts: code 7 is described as 5 ms.
	/// </summary>
	public enum States: int
	{
		[Description("1 ms")]
		OneMilliSeconds = 4,
		[Description("2 ms")]
		TwoMilliSeconds = 5,
		[Description("3 ms")]
		ThreeMilliSeconds = 6,
		[Description("5 ms")]
		FiveMilliSeconds = 7,
		[Description("10 ms")]
		TenMilliSeconds = 8,
	}

	public InputDebounceFilterParameterBase(LongParameter parameter) : base(parameter)
	{
	}
}
