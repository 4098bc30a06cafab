/*
 * Extends the shared temperature unit parameter so that the Factor and Offset it provides always
 * follow its Unit. The handler is attached in the constructor and detached in Dispose, and it
 * recomputes both on every value change. The builder binds the parameter to the encoder's data
 * identifier and maps the device's raw codes to units.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Monitoring
{
    /// <summary>
    /// The encoder's temperature unit: the temperature unit parameter of Ralrarex.Common (the unit
    /// codes it takes) on the encoder's data identifier. It gives the temperatures, which the
    /// device holds in degrees Celsius, their unit and the factor and offset that convert them.
    /// </summary>
    public class TemperatureUnitParameter : Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature.TemperatureUnitParameter,
        IUnitProvidingParameter, IFactorProvidingParameter, IOffsetProvidingParameter
    {
        public TemperatureUnitParameter(LongParameter parameter) : base(parameter)
        {
            ValueChanged += TemperatureUnitParameter_ValueChanged;
        }

        public override void Dispose()
        {
            // Detach before the base disposes so that no later value change recomputes Factor and
            // Offset on a disposed object.
            ValueChanged -= TemperatureUnitParameter_ValueChanged;
            base.Dispose();
        }

        /// <summary>
        /// The pairs match °F = °C × 1.8 + 32 and K = °C + 273.15. Celsius and any unmapped unit
        /// fall to the default (1.0, 0.0), leaving values unchanged.
        /// </summary>
        private void TemperatureUnitParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            (Factor, Offset) = Unit switch
            {
                Unit.Fahrenheit => (1.8, 32.0),
                Unit.Kelvin => (1.0, 273.15),
                _ => (1.0, 0.0)
            };
        }

        /// <summary>
        /// Because of `new`, this only hides the base builder, so callers must reach it through
        /// this type to get the encoder's codes.
        /// </summary>
        public new static IDeviceParameterBuilder GetBuilder()
        {
            // Raw value 1000 is Kelvin, 1001 Celsius and 1002 Fahrenheit. The list is not in value
            // order.
            return new LongParameterBuilder<TemperatureUnitParameter>()
                .WithVariableId("SDL_DID_TEMPERATURE_UNIT")
                .WithTitle("Temperature unit")
                .WithOverwritingStates(new List<DeviceState>
                {
                    new DeviceState(1001L, Unit.Celsius, "Celsius"),
                    new DeviceState(1002L, Unit.Fahrenheit, "Fahrenheit"),
                    new DeviceState(1000L, Unit.Kelvin, "Kelvin")
                });
        }
    }
}
