/*
 * Defines a calculated long parameter for the scaled warning low limit, whose behaviour comes from
 * DisplayLimitScaledParameterBase, and exposes its builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.DFON.Parameters;

public interface ICalculatedDisplayWarningLowLimitParameter : ILongParameter
{
}

public class CalculatedDisplayWarningLowLimitParameter : DisplayLimitScaledParameterBase, ICalculatedDisplayWarningLowLimitParameter
{
    public CalculatedDisplayWarningLowLimitParameter(CalculatedLongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // The builder sets no variable id, only a title. The error low limit uses the same title,
        // so the two are told apart by type alone.
        return new CalculatedLongParameterBuilder<CalculatedDisplayWarningLowLimitParameter>()
            .WithTitle("Low limit (scaled)");
    }
}
