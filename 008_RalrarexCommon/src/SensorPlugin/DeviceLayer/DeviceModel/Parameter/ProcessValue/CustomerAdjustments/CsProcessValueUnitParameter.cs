/*
 * Wraps the state parameter that selects the unit of the customer process value and turns its
 * active state into a Unit. The value comes from sub index 5 of V_UnitSelection. GetBuilder fixes
 * the list of states, and ActualUnit reads back whichever flag is active.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.ProcessValue.CustomerAdjustments {
    public class CsProcessValueUnitParameter : StateParameterDecoratorBase, ICsProcessValueUnitParameter {
        public static IDeviceParameterBuilder GetBuilder () {
            // WithOverwritingStates supplies seven states, each pairing a raw device value with a
            // Unit, for example 1120 with Newton and 1425 with MilliVoltPerVolt; the factory unit
            // parameter uses an identical list, so a change to one list will not reach the other.
            return new StateParameterBuilder<CsProcessValueUnitParameter> ()
                .WithVariableId ("V_UnitSelection").WithSubIndex (5).WithTitle ("Process value unit")
                .WithOverwritingStates (new List<DeviceState> {
                    new DeviceState (1088L, Unit.Kilogramm, null),
                        new DeviceState (1092L, Unit.Tonne, null),
                        new DeviceState (1120L, Unit.Newton, null),
                        new DeviceState (1121L, Unit.Meganewton, null),
                        new DeviceState (1122L, Unit.Kilonewton, null),
                        new DeviceState (1423L, Unit.MicrometerPerMeter, null),
                        new DeviceState (1425L, Unit.MilliVoltPerVolt, null)
                });
        }

        public CsProcessValueUnitParameter (StateParameter parameter) : base (parameter) {
        }

        /// <summary>
        /// A missing state flag yields Unit.None rather than a call on null; otherwise the flag's
        /// own ToUnit conversion decides the result.
        /// </summary>
        public Unit ActualUnit => ActualStateFlag != null ? ActualStateFlag.ToUnit () : Unit.None;
    }
}
