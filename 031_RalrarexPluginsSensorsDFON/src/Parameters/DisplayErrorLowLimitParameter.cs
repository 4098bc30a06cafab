/*
 * Defines the long parameter bound to the device variable "ErrorLowLimit" and titled "Low limit",
 * as a thin decorator over LongParameter. DisplayLimitScaledParameterBase checks for its interface
 * first when it picks the raw value to scale.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.DFON.Parameters;

public interface IDisplayErrorLowLimitParameter : ILongParameter
{
}

public class DisplayErrorLowLimitParameter : LongParameterDecoratorBase, IDisplayErrorLowLimitParameter
{
	public DisplayErrorLowLimitParameter(LongParameter parameter) : base(parameter)
	{
	}

	public static IDeviceParameterBuilder GetBuilder()
	{
		return ParameterBuilderExtensions
		       .WithTitle(ParameterBuilderExtensions
		                  .WithVariableId(new LongParameterBuilder<DisplayErrorLowLimitParameter>(), "ErrorLowLimit"),
		                  "Low limit");
	}
}
