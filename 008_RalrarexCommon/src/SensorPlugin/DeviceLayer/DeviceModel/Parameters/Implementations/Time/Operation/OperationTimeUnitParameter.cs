/*
 * Describes the operating-time unit selection as a long parameter. Its builder supplies a list of
 * overwriting device states, and each state pairs a numeric state value with a Unit and a display
 * label. ActualUnit turns the parameter's current state flag back into a Unit.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation;

public class OperationTimeUnitParameter : LongParameterDecoratorBase, IOperationTimeUnitParameter
{
    public OperationTimeUnitParameter(LongParameter parameter) : base(parameter)
    {
    }
    
    /// <summary>
    /// When ActualStateFlag is null, the null-conditional call yields null and the result falls
    /// back to Unit.None.
    /// </summary>
    public Unit ActualUnit => ActualStateFlag?.ToUnit() ?? Ralrarex.Common.Utils.Unit.None;

    public new static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<OperationTimeUnitParameter>()
            .WithVariableId("V_UnitSelection")
            .WithSubIndex(2)
            .WithOverwritingStates(new List<DeviceState> {
                new(1054, Ralrarex.Common.Utils.Unit.Second, "Second [s]"),
                new( 1058, Ralrarex.Common.Utils.Unit.Minute, "Minute [min]"),
                new(1059, Ralrarex.Common.Utils.Unit.Hour, "Hour [h]")
            });
    }
}
