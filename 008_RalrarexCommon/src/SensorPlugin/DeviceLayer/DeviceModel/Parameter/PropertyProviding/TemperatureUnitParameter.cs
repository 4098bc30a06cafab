/*
 * Turns the temperature unit selection, a long value at sub index 1 of V_UnitSelection, into a
 * Unit and announces each update through its own UnitChanged event. The constructor subscribes to
 * ValueChanged. The handler maps the active state flag to a Unit, and the Unit setter stores that
 * unit and raises UnitChanged.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature {
    public class TemperatureUnitParameter : LongParameterDecoratorBase, ITemperatureUnitParameter, ProvidingInterfaces.IUnitProvidingParameter {
        private Unit _unit;

        public static IDeviceParameterBuilder GetBuilder () {
            // Three overwriting states pair 1001, 1002 and 1000 with Celsius, Fahrenheit and
            // Kelvin and also give each one a display name, which the unit parameters for process
            // values leave null.
            return new LongParameterBuilder<TemperatureUnitParameter> ()
                .WithVariableId ("V_UnitSelection").WithSubIndex (1)
                .WithOverwritingStates (new List<DeviceState> {
                    new DeviceState (1001L, Unit.Celsius, "Celsius"),
                        new DeviceState (1002L, Unit.Fahrenheit, "Fahrenheit"),
                        new DeviceState (1000L, Unit.Kelvin, "Kelvin")
                });
        }

        public TemperatureUnitParameter (LongParameter parameter) : base (parameter) {
            ValueChanged += TemperatureUnitParameter_ValueChanged;
        }

        private void TemperatureUnitParameter_ValueChanged (object sender, ValueChangedEventArgs<object> e) {
            // When no state flag is active the null-conditional chain yields Unit.None, so the
            // setter still runs and UnitChanged still fires.
            Unit = ActualStateFlag?.ToUnit () ?? Unit.None;
        }

        /// <summary>
        /// Declared with new, this event and the Unit property hide base members of the same names,
        /// so code that holds the object through the base type reaches the base members instead of
        /// these.
        /// </summary>
        public new event EventHandler<UnitChangedEventArgs> UnitChanged;

        public new Unit Unit {
            get => _unit;
            // Raises UnitChanged on every assignment, even when the new unit equals the stored
            // one.
            set {
                _unit = value;
                UnitChanged?.Invoke (this, new UnitChangedEventArgs (_unit));
            }
        }
    }
}
