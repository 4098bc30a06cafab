/*
 * Turns the active temperature unit state into four derived values: a Unit, a scale factor, an
 * offset and a numeric limiter. It raises a separate change event for each value that actually
 * changes. Every device value change runs the handler, which requires the active state to be a
 * DeviceStateWithProperties and copies its four properties in a fixed order. Dispose detaches that
 * handler before the base disposes.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Providing;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.PropertyProviding {
    public class TemperatureUnitPropertyProvidingParameter : StateParameterDecoratorBase, ITemperatureUnitPropertyProvidingParameter,
        IUnitProvidingParameter, IFactorProvidingParameter, IOffsetProvidingParameter, ILimiterProvidingParameter {
        private double _factor;
        private INumericLimiter _limiter;
        private double _offset;
        private Unit _unit;

        public static IDeviceParameterBuilder GetBuilder () {
            // Builds sub index 273 of V_UnitTemperature without overwriting states, unlike the
            // other unit parameters here.
            return new StateParameterBuilder<TemperatureUnitPropertyProvidingParameter> ()
                .WithVariableId ("V_UnitTemperature").WithSubIndex (273).WithTitle ("Unit");
        }

        public TemperatureUnitPropertyProvidingParameter (StateParameter parameter) : base (parameter) {
            ValueChanged += ProvidingParameter_ValueChanged;
        }

        /// <inheritdoc />
        public override void Dispose () {
            // Removes the handler added in the constructor before base.Dispose runs.
            ValueChanged -= ProvidingParameter_ValueChanged;
            base.Dispose ();
        }

        private void ProvidingParameter_ValueChanged (object sender, ValueChangedEventArgs<object> e) {
            // Copies the properties in the order Unit, Factor, Offset, Limiter, and each setter
            // fires its event at once, so a UnitChanged listener still sees the previous factor,
            // offset and limiter.
            if (ActualDeviceState is DeviceStateWithProperties stateWithProperties) {
                Unit = stateWithProperties.Unit;
                Factor = stateWithProperties.Factor;
                Offset = stateWithProperties.Offset;
                Limiter = stateWithProperties.Limiter;
            } else {
                // Any other state type, and null as well since the pattern match fails on null,
                // throws InvalidCastException from inside the ValueChanged handler, so it reaches
                // whatever raised that event; the message is only the name ActualDeviceState.
                throw new InvalidCastException (nameof (ActualDeviceState));
            }
        }

        public event EventHandler<UnitChangedEventArgs> UnitChanged;

        public event EventHandler<FactorChangedEventArgs> FactorChanged;

        public event EventHandler<OffsetChangedEventArgs> OffsetChanged;

        public event EventHandler<LimiterChangedEventArgs> LimiterChanged;

        public Unit Unit {
            get => _unit;
            set {
                // Assigning the unit already stored returns early and raises no event.
                if (_unit == value) {
                    return;
                }
                _unit = value;
                UnitChanged?.Invoke (this, new UnitChangedEventArgs (_unit));
            }
        }

        public double Factor {
            get => _factor;
            set {
                // Compares doubles exactly, so 1.0 then 1.0000001 counts as a change and raises
                // FactorChanged.
                if (_factor == value) {
                    return;
                }
                _factor = value;
                FactorChanged?.Invoke (this, new FactorChangedEventArgs (_factor));
            }
        }

        public double Offset {
            get => _offset;
            set {
                // The same exact comparison as Factor applies, so only an identical offset skips
                // OffsetChanged.
                if (_offset == value) {
                    return;
                }
                _offset = value;
                OffsetChanged?.Invoke (this, new OffsetChangedEventArgs (_offset));
            }
        }

        public INumericLimiter Limiter {
            get => _limiter;
            set {
                // Compares by reference, so a new limiter instance with equal limits still raises
                // LimiterChanged, while reassigning the same instance does not.
                if (ReferenceEquals (_limiter, value)) {
                    return;
                }
                _limiter = value;
                LimiterChanged?.Invoke (this, new LimiterChangedEventArgs (_limiter));
            }
        }
    }
}
