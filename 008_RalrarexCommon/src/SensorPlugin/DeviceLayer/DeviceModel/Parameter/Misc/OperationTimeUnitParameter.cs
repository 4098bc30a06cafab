/*
 * Wraps a state parameter that selects the unit for operation time, read from sub-index 2 of the
 * unit-selection variable. Its builder supplies its own three states, and ActualUnit turns the
 * currently active state into a Unit value.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class OperationTimeUnitParameter : StateParameterDecoratorBase, IOperationTimeUnitParameter
    {
        public OperationTimeUnitParameter(StateParameter parameter)
            : base(parameter)
        {
        }

        public Unit ActualUnit
        {
            // The active state flag is converted with ToUnit. When no flag is active, the
            // null-conditional yields null and Unit.None is returned instead.
            get => ActualStateFlag?.ToUnit() ?? Unit.None;
        }

        /// <summary>
        /// The builder is given an explicit list of three states, each pairing a raw value with a
        /// Unit and a label. For example, 1058 is paired with Unit.Minute and "Minute [min]".
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new StateParameterBuilder<OperationTimeUnitParameter>()
                .WithVariableId(Common.SensorPlugin.DeviceLayer.DeviceModel.VariableIdentifier.V_UnitSelection)
                .WithSubIndex(2)
                .WithOverwritingStates(new System.Collections.Generic.List<DeviceState>
                {
                    new DeviceState(1054, Unit.Second,"Second [s]"),
                    new DeviceState(1058,Unit.Minute,"Minute [min]"),
                    new DeviceState(1059,Unit.Hour,"Hour [h]"),
                });
    }
}
