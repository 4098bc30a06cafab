/*
 * Presents pulses per revolution, read from sub-index 3 of V_InterpolSetting.
 * InterpolatorStepsPerRevolutionParameter reads the same variable and sub-index. The constructor
 * only forwards the wrapped LongParameter to the decorator base.
 */
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

public class InterpolatorPulsesPerRevolutionParameter : LongParameterDecoratorBase, IInterpolatorPulsesPerRevolutionParameter
{
    public InterpolatorPulsesPerRevolutionParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // The steps parameter sets no factor, format or title. This builder adds a factor of 0.25,
        // a dynamic decimal number format and a title, so the same device value is described in
        // two ways.
        return new LongParameterBuilder<InterpolatorPulsesPerRevolutionParameter>()
            .WithVariableId("V_InterpolSetting")
            .WithFactor(0.25)
            .WithSubIndex(3)
            .WithNumberFormat(NumberFormat.DynamicDecimal)
            .WithTitle("Pulses per revolution")
            ;
    }
}
