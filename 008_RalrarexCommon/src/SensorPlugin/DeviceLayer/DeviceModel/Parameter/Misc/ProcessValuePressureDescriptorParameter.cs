/*
 * Long parameter whose unit and scale factor follow the device state. The constructor subscribes
 * to its own ValueChanged event, each change copies Factor and Unit from ActualDeviceState, and
 * Dispose removes that subscription before the base cleanup runs.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Pressure
{
    public class ProcessValuePressureDescriptorParameter : LongParameterDecoratorBase, IProcessValuePressureDescriptorParameter
    {
        public ProcessValuePressureDescriptorParameter(LongParameter parameter) : base(parameter)
        {
            // Because of this subscription, Factor and Unit are only taken from the state once a
            // value change is raised, not at construction.
            ValueChanged += ProcessValuePressureDescriptorParameter_ValueChanged;
        }

        public override void Dispose()
        {
            // Pairs with the constructor's subscription so the handler is detached when the
            // parameter is disposed.
            ValueChanged -= ProcessValuePressureDescriptorParameter_ValueChanged;
            base.Dispose();
        }

        private void ProcessValuePressureDescriptorParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // A state that is not a DeviceStateWithUnitAndScaleExponent, including null, makes the
            // "as" cast yield null and the ?? throw. Every state reached here must therefore be of
            // that type.
            var state = ActualDeviceState as DeviceStateWithUnitAndScaleExponent ?? throw new InvalidCastException("ActualDeviceState");
            Factor = state.ScaleFactor;
            Unit = state.Unit;
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sets only the id and sub-index, with no title or unit. The displayed unit and factor
            // come from the device state in the handler instead.
            return new LongParameterBuilder<ProcessValuePressureDescriptorParameter>
            {
                Id = "V_DisplayControlValues",
                SubIndex = 2
            };
        }
    }
}
