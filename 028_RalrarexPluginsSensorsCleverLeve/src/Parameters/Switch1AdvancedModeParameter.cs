/*
 * Declares the first switch's advanced-mode parameter as a wrapper over a LongParameter and
 * supplies a static builder that binds it to a device variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch1AdvancedModeParameter : SwitchAdvancedModeParameterBase, ISwitch1AdvancedModeParameter
{
	#region Constructors

	public Switch1AdvancedModeParameter(Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.LongParameter parameter) : base(parameter)
	{ }

	#endregion

	/// <summary>
	/// Maps to sub-index 3 of "V_Adaptive_trigger" and hands the states from the inherited
	/// CreateStates to WithOverwritingStates, calling CreateStates again on every GetBuilder call.
	/// </summary>
	public static Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.IDeviceParameterBuilder GetBuilder()
	{
		return new Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.LongParameterBuilder<Switch1AdvancedModeParameter>()
			.WithVariableId("V_Adaptive_trigger")
			.WithSubIndex(3)
			.WithOverwritingStates(CreateStates());
	}
}
