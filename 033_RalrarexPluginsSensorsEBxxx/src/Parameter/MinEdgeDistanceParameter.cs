/*
 * Exposes the minimum edge distance, sub-index 3 of V_SquarewaveOutput, as a long parameter in
 * nanoseconds. The class wraps the LongParameter it is given and adds only GetBuilder. GetBuilder
 * names the title, the variable, the sub-index and the unit.
 */
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

public class MinEdgeDistanceParameter : LongParameterDecoratorBase, IMinEdgeDistanceParameter
{
    public MinEdgeDistanceParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<MinEdgeDistanceParameter>()
            .WithTitle("Min. edge distance")
            .WithVariableId("V_SquarewaveOutput")
            .WithSubIndex(3)
            .WithUnit(Unit.Nanosecond)
            ;
    }
}
