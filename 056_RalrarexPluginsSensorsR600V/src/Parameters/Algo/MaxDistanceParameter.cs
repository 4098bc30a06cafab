/*
 * Wraps the detection range end as a long parameter that can also define a chart range, with an Id
 * copied from the wrapped parameter's variable id.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.LanneRens;
using System;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Algo;

public class MaxDistanceParameter : LongParameterDecoratorBase, IChartRangeDefiningParameter
{
    public MaxDistanceParameter(LongParameter parameter)
        : base(parameter)
    {
        // Id is copied once, when the object is built, and it can be set later; assigning it does
        // not change the wrapped parameter's variable id.
        Id = parameter.VariableId;
    }

    public string Id { get; set; }

    /// <summary>
    /// The raw long value comes with a 0.001 factor and the meter unit, so a stored 2500 times
    /// 0.001 gives 2.5.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() => 
        new LongParameterBuilder<MaxDistanceParameter>()
        .WithVariableId("ALGO Detection Rng End")
        .WithUnit(Unit.Meter)
        .WithFactor(0.001)
        .WithTitle("Range end")
        .WithNumberFormat(NumberFormat.General);
}
