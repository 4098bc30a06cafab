/*
 * Keeps this measurement-mode parameter's Unit in line with its current device state. The builder
 * registers state 1 for microsiemens per centimetre and state 2 for percentage. The constructor
 * subscribes to the parameter's own ValueChanged event and Dispose removes that subscription, so
 * each value change in between reruns the unit lookup.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    using ConcentrationConductivityUnitDescriptorBuilder = LongParameterBuilder<ConcentrationConductivityUnitDescriptorParameter>;

    /// <summary>
    /// This is a special enum-type parameter which adjusts the unit of the dependent (depending on the given state).
    /// </summary>
    public class ConcentrationConductivityUnitDescriptorParameter : LongParameterDecoratorBase, IConcentrationConductivityUnitDescriptorParameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConcentrationConductivityUnitDescriptorParameter"/> class.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public ConcentrationConductivityUnitDescriptorParameter(LongParameter parameter) : base(parameter)
        {
            // The constructor itself does not set Unit; it is first updated when the value
            // changes.
            ValueChanged += ConcentrationConductivityUnitDescriptorParameter_ValueChanged;
        }

        /// <inheritdoc/>
        public override void Dispose()
        {
            // Unsubscribing before base.Dispose keeps the handler from running once disposal of
            // the base has begun.
            ValueChanged -= ConcentrationConductivityUnitDescriptorParameter_ValueChanged;
            base.Dispose();
        }

        #region Event handling

        private void ConcentrationConductivityUnitDescriptorParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // A null state, or a state of any other type, throws InvalidCastException here rather
            // than leaving Unit unchanged, so every state registered in the builder must be a
            // DeviceStateWithUnitAndScaleExponent.
            var deviceState = ActualDeviceState as DeviceStateWithUnitAndScaleExponent ?? throw new InvalidCastException($"{nameof(ActualDeviceState)} is either null or not of type {typeof(DeviceStateWithUnitAndScaleExponent)}");
            // For example, when ActualDeviceState is the state built for 2, Unit becomes
            // Percentage; for the state built for 1 it becomes microsiemens per centimetre.
            Unit = deviceState.Unit;
        }
        #endregion

        /// <summary>
        /// Gets the builder.
        /// </summary>
        /// <returns>Modified builder instance.</returns>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new ConcentrationConductivityUnitDescriptorBuilder()
                .WithVariableId(VariableId.V_Meas_Mode)
                .WithSubIndex(1)
                .WithState(new DeviceStateWithUnitAndScaleExponent(1L, Unit.MicroSiemensPerCentimeter, default))
                .WithState(new DeviceStateWithUnitAndScaleExponent(2L, Unit.Percentage, default));
        }
    }
}
