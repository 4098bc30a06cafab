/*
 * Describes periods per revolution as a long parameter read from sub-index 4 of V_Interpolation.
 * The other interpolator parameters use V_InterpolSetting instead. The constructor only forwards
 * its LongParameter to the decorator base. GetBuilder supplies the variable, the sub-index and the
 * title.
 */
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

public class InterpolatorPeriodsPerRevolutionParameter : LongParameterDecoratorBase, IInterpolatorPeriodsPerRevolutionParameter
{
    public InterpolatorPeriodsPerRevolutionParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<InterpolatorPeriodsPerRevolutionParameter>()
            .WithVariableId("V_Interpolation")
            .WithSubIndex(4)
            .WithTitle("Periods per revolution")
            ;
    }
}
