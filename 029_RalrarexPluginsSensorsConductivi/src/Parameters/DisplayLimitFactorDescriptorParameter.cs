/*
 * Exposes the conductivity measurement mode as a long parameter whose states each carry a unit and
 * a scale exponent, and keeps Factor in step with the active state. The constructor subscribes to
 * ValueChanged, so each value change reads ActualDeviceState and copies its ScaleFactor into
 * Factor. GetBuilder registers both modes as DeviceStateWithUnitAndScaleExponent instances, which
 * is the type the handler's cast requires.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class DisplayLimitFactorDescriptorParameter : LongParameterDecoratorBase, IDisplayLimitFactorDescriptorParameter
    {
        /// <summary>
        /// The handler is attached once per instance, and Factor is updated only when a value
        /// change is raised, not at construction.
        /// </summary>
        public DisplayLimitFactorDescriptorParameter(LongParameter parameter) : base(parameter)
        {
            ValueChanged += DisplayLimitFactorDescriptorParameter_ValueChanged;
        }

        private void DisplayLimitFactorDescriptorParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // The as-cast gives null both when no actual state is set and when the state is
            // another type. In either case an InvalidCastException naming ActualDeviceState is
            // thrown, so every state registered here must be a
            // DeviceStateWithUnitAndScaleExponent.
            var actual = ActualDeviceState as DeviceStateWithUnitAndScaleExponent ??
                         throw new InvalidCastException(nameof(ActualDeviceState));

            // Factor follows the active mode, so readers of Factor see the scale of whichever
            // state the device currently reports.
            Factor = actual.ScaleFactor;
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Mode 1 is a percentage with exponent 0, and mode 2 is microsiemens per centimetre
            // with exponent -1. No title is set, unlike the display parameters.
            return new LongParameterBuilder<DisplayLimitFactorDescriptorParameter>()
                .WithVariableId("V_Meas_Mode")
                .WithSubIndex(1)
                .WithState(new DeviceStateWithUnitAndScaleExponent(1L, Unit.Percentage, 0L))
                .WithState(new DeviceStateWithUnitAndScaleExponent(2L, Unit.MicroSiemensPerCentimeter, -1L));
        }
    }
}
