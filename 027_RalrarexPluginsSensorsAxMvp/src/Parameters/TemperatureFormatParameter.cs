/*
 * Describes the device's temperature scale as a long-valued parameter whose raw values map to
 * display units. GetBuilder configures the variable id, title and sub-index 0, then replaces the
 * builder's states with a two-entry list pairing raw 0 with Celsius and raw 1 with Fahrenheit. At
 * runtime the constructor hooks ValueChanged so that Unit follows the parameter's current state
 * flag.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.AxMvp.Parameters
{
    public class TemperatureFormatParameter : LongParameterDecoratorBase, ITemperatureFormatParameter
    {
        #region Constructors

        public TemperatureFormatParameter(LongParameter parameter) : base(parameter)
        {
            // Unit is only updated from this handler, so until the first ValueChanged it keeps
            // whatever value the base provides.
            ValueChanged += TemperatureFormatParameter_ValueChanged;
        }

        private void TemperatureFormatParameter_ValueChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
        {
            // When no state flag is present, or the conversion yields nothing, Unit falls back to
            // Unit.None rather than keeping the previous scale.
            Unit = ActualStateFlag?.ToUnit() ?? Unit.None;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Provide the <see cref="TemperatureFormatParameter"/> builder
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            // The states are applied after the basic settings, overwriting any states the builder
            // already held.
            return GetParameterBuilder().WithOverwritingStates(GetDeviceStates());

            static IDeviceParameterBuilder GetParameterBuilder()
            {
                return new LongParameterBuilder<TemperatureFormatParameter>()
                    .WithVariableId("V_TemperatureFormat")
                    .WithTitle("Temperature scale")
                    .WithSubIndex(0);
            }
        }

        /// <summary>
        /// A fresh list is built on every call, so separate builders never share one states list.
        /// </summary>
        private static List<DeviceState> GetDeviceStates()
        {
            return new List<DeviceState>
            {
                new DeviceState(0,Unit.Celsius, "Celsius"),
                new DeviceState(1,Unit.Fahrenheit, "Fahrenheit"),
            };
        }
        #endregion
    }
}
