/*
 * Turns the temperature-unit setting into a display unit, conversion delegates and a span value.
 * The device side is taken as Celsius, so scaled values are converted out of Celsius and written
 * values are converted back into Celsius.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters
{
    internal static partial class Extensions
    {
        /// <summary>
        /// Only Celsius maps to Celsius; any other setting yields Fahrenheit.
        /// </summary>
        public static Unit GetUnit(this TemperatureUnitVirtualParameter p)
        {
            return p.Value switch
            {
                TemperatureUnit.Celsius => Unit.Celsius,
                _ => Unit.Fahrenheit
            };
        }

        /// <summary>
        /// Returns a delegate that converts from Celsius to the selected unit. The unit is fixed
        /// when the delegate is made, so after a unit change the caller needs a new delegate.
        /// </summary>
        public static Func<double, double> GetTemperatureUnitConverterToScaled(this TemperatureUnitVirtualParameter p)
        {
            switch (p.Value)
            {
                case TemperatureUnit.Celsius:
                    return (double x) => UnitConverter.ConvertUnit(x, Unit.Celsius, Unit.Celsius);
                default:
                    return (double x) => UnitConverter.ConvertUnit(x, Unit.Celsius, Unit.Fahrenheit);
            }
        }

        /// <summary>
        /// Does the reverse of the scaled converter: it converts from the selected unit back to
        /// Celsius.
        /// </summary>
        public static Func<double, double> GetTemperatureUnitConverterToRaw(this TemperatureUnitVirtualParameter p)
        {
            switch (p.Value)
            {
                case TemperatureUnit.Celsius:
                    return (double x) => UnitConverter.ConvertUnit(x, Unit.Celsius, Unit.Celsius);
                default:
                    return (double x) => UnitConverter.ConvertUnit(x, Unit.Fahrenheit, Unit.Celsius);
            }
        }

        /// <summary>
        /// 25 and 45 stand for the same temperature difference, since 25 × 1.8 = 45.
        /// </summary>
        public static double GetTemperatureSpanForUnit(this TemperatureUnitVirtualParameter p)
        {
            switch (p.Value)
            {
                case TemperatureUnit.Celsius:
                    return 25;
                default:
                    return 45;
            }
        }
    }
}
