/*
 * Wraps a LongParameter as the first switch's damping time and exposes it through
 * ISsc1ResponseDelayParameter, so code written against that interface can use it; the static
 * builder binds it to the device.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ResponseDelay;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch1DampingTimeParameter : DampingTimeValueParameterBase, ISsc1ResponseDelayParameter
{
	#region Constructors

	public Switch1DampingTimeParameter(Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.LongParameter parameter) : base(parameter)
	{ }

	#endregion

	/// <summary>
	/// Binds to sub-index 2 of "V_Switch_Respone_Delay"; sub-index 22 of that same variable belongs
	/// to Switch1DampingAdaptiveParameter, so the two differ only by sub-index.
	/// </summary>
	public static Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.IDeviceParameterBuilder GetBuilder()
	{
		return new Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.LongParameterBuilder<Switch1DampingTimeParameter>()
			.WithVariableId("V_Switch_Respone_Delay")
			.WithSubIndex(2);
	}
}
