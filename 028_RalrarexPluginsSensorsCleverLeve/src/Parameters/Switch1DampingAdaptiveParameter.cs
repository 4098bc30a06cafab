/*
 * Defines an adaptive switch-point parameter for the first switch on top of a LongParameter,
 * together with the builder that locates it on the device.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch1DampingAdaptiveParameter : SwitchPointAdaptiveParameter
{
	#region Constructors

	public Switch1DampingAdaptiveParameter(Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.LongParameter parameter) : base(parameter)
	{ }

	#endregion

	/// <summary>
	/// Reads sub-index 22 of "V_Switch_Respone_Delay", the same variable id that
	/// Switch1DampingTimeParameter uses at sub-index 2.
	/// </summary>
	public static Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.IDeviceParameterBuilder GetBuilder()
	{
		return new Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.LongParameterBuilder<Switch1DampingAdaptiveParameter>()
			.WithVariableId("V_Switch_Respone_Delay")
			.WithSubIndex(22);
	}
}
