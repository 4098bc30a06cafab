/*
 * Defines the long parameter bound to the device variable "ErrorHighLimit" and titled "High
 * limit", as a thin decorator over LongParameter. DisplayLimitScaledParameterBase checks for its
 * interface second, after the error low limit, when it picks the raw value to scale.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.DFON.Parameters;

public interface IDisplayErrorHighLimitParameter : ILongParameter
{
}

public class DisplayErrorHighLimitParameter : LongParameterDecoratorBase, IDisplayErrorHighLimitParameter
{
	public DisplayErrorHighLimitParameter(LongParameter parameter) : base(parameter)
	{
	}

	public static IDeviceParameterBuilder GetBuilder()
	{
		return ParameterBuilderExtensions
		       .WithTitle(ParameterBuilderExtensions
		                  .WithVariableId(new LongParameterBuilder<DisplayErrorHighLimitParameter>(), "ErrorHighLimit"),
		                  "High limit");
	}
}
