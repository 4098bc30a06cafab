/*
 * Binds the first switch's output polarity to sub-index 1 of "V_Switch1_Output_Logic", reusing the
 * state list from the inherited CreateStates.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch1OutputPolarityParameter : OutputPolarityParameterBase
{
	#region Constructors

	/// <summary>
	/// Hands the wrapped LongParameter unchanged to OutputPolarityParameterBase.
	/// </summary>
	public Switch1OutputPolarityParameter(LongParameter parameter) : base(parameter)
	{ }

	#endregion

	public static IDeviceParameterBuilder GetBuilder()
	{
		return new LongParameterBuilder<Switch1OutputPolarityParameter>()
			.WithVariableId("V_Switch1_Output_Logic")
			.WithSubIndex(1)
			.WithOverwritingStates(CreateStates());
	}
}
