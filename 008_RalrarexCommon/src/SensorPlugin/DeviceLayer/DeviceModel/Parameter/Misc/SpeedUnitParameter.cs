/*
 * Lets the speed unit selection, sub-index 7 of V_UnitSelection, choose between rounds per minute
 * and steps per second. A handler keeps this parameter's own Unit in step with the chosen state.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class SpeedUnitParameter : LongParameterDecoratorBase, ISpeedUnitParameter
    {
        public SpeedUnitParameter(LongParameter parameter)
            : base(parameter)
        {
            // As the unit providing parameter of the speeds, its unit follows the selected state.
            ValueChanged += (_, _) => Unit = ActualUnit;
        }

        /// <summary>
        /// The selected state's flag is turned into a Unit by ToUnit. When ActualStateFlag is null,
        /// the result falls back to Unit.None.
        /// </summary>
        public Unit ActualUnit => ActualStateFlag?.ToUnit() ?? Unit.None;

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The states carry Unit members as their flags. For example, a device value of 1085
            // stands for Unit.RoundsPerMin and 1997 for Unit.StepsPerSec.
            return new LongParameterBuilder<SpeedUnitParameter>()
                .WithVariableId("V_UnitSelection")
                .WithSubIndex(7)
                .WithOverwritingStates(new List<DeviceState>
                {
                    new DeviceState(1085, Unit.RoundsPerMin),
                    new DeviceState(1997, Unit.StepsPerSec),
                });
        }
    }
}
