/*
 * Wraps the state parameter that holds the unit of the factory calibrated process value and turns
 * its active state into a Unit. GetBuilder defines the allowed states. ActualUnit maps the
 * currently active flag to a unit, or to Unit.None when there is none.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.ProcessValue.FactoryAdjustments {
    public class FsProcessValueUnitParameter : StateParameterDecoratorBase, IFsProcessValueUnitParameter {
        public static IDeviceParameterBuilder GetBuilder () {
            // Reads sub index 4 of the calibration settings variable, whereas the customer unit
            // parameter reads sub index 5 of V_UnitSelection; the seven state pairs are the same
            // in both, for example 1088 with Kilogramm.
            return new StateParameterBuilder<FsProcessValueUnitParameter> ()
                .WithVariableId ("V_FS_TransducerCalibrationSettings").WithSubIndex (4).WithTitle ("Process value unit")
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

        public FsProcessValueUnitParameter (StateParameter parameter) : base (parameter) {
        }

        /// <summary>
        /// Gives Unit.None while no state flag is active; otherwise ToUnit on the active flag
        /// supplies the unit.
        /// </summary>
        public Unit ActualUnit => ActualStateFlag != null ? ActualStateFlag.ToUnit () : Unit.None;
    }
}
