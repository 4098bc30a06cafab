/*
 * Creates the first switch's output-settings parameter from a LongParameter, with a builder whose
 * only configuration is the state list from the inherited CreateStates.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch1OutputSettingsParameter : SwitchOutputSettingsParameterBase, ISwitch1OutputSettingsParameter
{
	#region Constructors

	public Switch1OutputSettingsParameter(Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.LongParameter parameter) : base(parameter)
	{ }

	#endregion

	/// <summary>
	/// Unlike the other builders here, no variable id, sub-index or title is set; only the
	/// overwriting states are passed.
	/// </summary>
	public static Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.IDeviceParameterBuilder GetBuilder()
	{
		return new Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.LongParameterBuilder<Switch1OutputSettingsParameter>()
			.WithOverwritingStates(CreateStates());
	}
}
