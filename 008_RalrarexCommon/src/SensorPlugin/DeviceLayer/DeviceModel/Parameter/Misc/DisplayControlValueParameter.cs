/*
 * Declares a state parameter for display control values, together with the states it can take. The
 * builder points at sub-index 1 of V_DisplayControlValues. The nested States enum lists display
 * modes for force, strain, pressure and temperature values, and for pressure-transmitter values.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc
{
    public interface IDisplayControlValueParameter : IStateParameter, IHaveDeviceStates
    {
    }

    /// <summary>
    /// Wraps a StateParameter rather than a float or long one, so value handling comes from
    /// StateParameterDecoratorBase.
    /// </summary>
    public class DisplayControlValueParameter : StateParameterDecoratorBase, IDisplayControlValueParameter
    {
        public DisplayControlValueParameter(StateParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Uses an object initializer instead of fluent calls. Only the id, the sub-index and a
            // 1000 ms update interval are set, with no title or unit.
            var builder = new StateParameterBuilder<DisplayControlValueParameter>
            {
                Id = "V_DisplayControlValues", SubIndex = 1, UpdateIntervalMs = 1000
            };
            return builder;
        }

        /// <summary>
        /// Members take implicit values from 0 in declaration order, so ProcessDataInNewton is 0,
        /// TemperatureKelvin is 15 and Absolute is 16. Inserting or reordering a member shifts the
        /// value of every member after it.
        /// </summary>
        public enum States
        {
            ProcessDataInNewton,
            ProcessDataInKiloNewton,
            ProcessDataInMegaNewton,
            ProcessDataInKilogramm,
            ProcessDataInTon,
            ProcessDataInMicrometerPerMeter,
            ProcessDataInMillivoltPerVolt,
            PressureP0,
            PressureP1,
            PressureP2,
            PressureP3,
            PressureP4,
            ProcessTemperature,
            TemperatureCelsius,
            TemperatureFahrenheit,
            TemperatureKelvin,

            /// <summary>
            /// The display values of the pressure transmitter plugin.
            /// </summary>
            Absolute,
            Effective,
            Nominal,
            Minimum,
            Maximum,
            InputSignal,
            OutputValue,
        }
    }
}
