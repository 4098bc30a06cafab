/*
 * Maps sub-index 3 of V_InterpolSetting as a plain long parameter, with no title, factor or unit
 * set in GetBuilder. The constructor hands the wrapped LongParameter to the decorator base. The
 * class adds nothing beyond this builder description.
 */
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

public class InterpolatorStepsPerRevolutionParameter : LongParameterDecoratorBase, IInterpolatorStepsPerRevolutionParameter
{
    public InterpolatorStepsPerRevolutionParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<InterpolatorStepsPerRevolutionParameter>()
            .WithVariableId("V_InterpolSetting")
            .WithSubIndex(3)
            ;
    }
}
