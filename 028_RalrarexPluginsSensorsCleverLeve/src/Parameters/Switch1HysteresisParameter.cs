/*
 * Describes the first switch's hysteresis as a LongParameter decorator and builds its metadata:
 * variable id, picofarad unit, display title and sub-index.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch1HysteresisParameter : HysteresisParameterBase, ISwitch1HysteresisParameter
{
	#region Constructors

	public Switch1HysteresisParameter(Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.LongParameter parameter) : base(parameter)
	{ }

	#endregion

	/// <summary>
	/// No states are set here, unlike the state-based switch parameters, so the value stays a plain
	/// long in picofarads read from sub-index 1 of "V_Switch_Hysteresis".
	/// </summary>
	public static Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.IDeviceParameterBuilder GetBuilder()
	{
		return new Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.LongParameterBuilder<Switch1HysteresisParameter>()
			.WithVariableId("V_Switch_Hysteresis")
			.WithUnit(Ralrarex.Common.Utils.Unit.Picofarad)
			.WithTitle("Hysteresis")
			.WithSubIndex(1);
	}
}
