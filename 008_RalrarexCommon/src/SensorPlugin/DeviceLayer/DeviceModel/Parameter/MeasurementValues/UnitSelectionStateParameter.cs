/*
 * Wraps sub-index 1 of V_Unit_Selection as a state parameter with a 2000 ms update interval;
 * unlike the long-based decorators here, it builds on StateParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.MeasurementValues
{
    public class UnitSelectionStateParameter : StateParameterDecoratorBase, IUnitSelectionStateParameter
    {
        public UnitSelectionStateParameter(StateParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // No states are registered in this builder.
            return new StateParameterBuilder<UnitSelectionStateParameter>
            {
                Id = "V_Unit_Selection",
                SubIndex = 1,
                Title = "Unit selection",
                UpdateIntervalMs = 2000
            };
        }
    }
}
