using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203.Tables;

/// <summary>
/// The thermocouple table of a sensor type in the form <see cref="DatFileLoader"/> reads (fields
/// each begun by a NUL: an id, the type, the base accuracy in °C, the accuracy as a part of the
/// temperature, the temperature range, the smallest span, the reference cold-junction pairs where
/// the type has them and their separator, then the temperature (°C) and voltage (µV) pairs every
/// 10 °C over the type's range and a closing separator). The voltages are the IEC 60584-1 (ITS-90)
/// reference functions; the accuracies those of tolerance class 1 (class 2 for type B).
/// </summary>
public static class SensorTypeTable
{
    private const int TemperatureStep = 10;

    public static Stream GetSensorTable(SensorTypeParameter.States sensorType)
    {
        var minimum = (int)SensorTypeParameter.GetTemperatureMinimum(sensorType);
        var maximum = (int)SensorTypeParameter.GetTemperatureMaximum(sensorType);
        var (baseAccuracy, accuracy) = sensorType switch
        {
            SensorTypeParameter.States.B => (0.0, 0.0025),
            SensorTypeParameter.States.S => (1.0, 0.0),
            _ => (1.5, 0.004)
        };

        var content = new StringBuilder();
        void Add(object field) => content.Append('\0').Append(Convert.ToString(field, CultureInfo.InvariantCulture));

        Add("TC");
        Add(sensorType.ToString());
        Add(baseAccuracy);
        Add(accuracy);
        Add(minimum);
        Add(maximum);
        Add(0);
        // The types with a reference cold-junction block (J and K; B, N and S have none) list it
        // from -50 °C to 130 °C.
        if (sensorType is SensorTypeParameter.States.J or SensorTypeParameter.States.K)
        {
            for (var temperature = -50; temperature <= 130; temperature += TemperatureStep)
            {
                Add(temperature);
                Add(GetMicrovolts(sensorType, temperature));
            }

            Add("X");
        }

        for (var temperature = minimum; temperature <= maximum; temperature += TemperatureStep)
        {
            Add(temperature);
            Add(GetMicrovolts(sensorType, temperature));
        }

        Add("X");
        return new MemoryStream(Encoding.ASCII.GetBytes(content.ToString()));
    }

    private static int GetMicrovolts(SensorTypeParameter.States sensorType, double temperature)
    {
        return (int)Math.Round(GetMillivolts(sensorType, temperature) * 1000, MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// The thermoelectric voltage (mV) at a temperature (°C, ITS-90) with the reference junction
    /// at 0 °C: the IEC 60584-1 polynomial of the temperature's range, for type K with its
    /// exponential term above 0 °C.
    /// </summary>
    private static double GetMillivolts(SensorTypeParameter.States sensorType, double temperature)
    {
        var coefficients = sensorType switch
        {
            SensorTypeParameter.States.K when temperature < 0 => new[]
            {
                0.0, 0.394501280250E-01, 0.236223735980E-04, -0.328589067840E-06, -0.499048287770E-08,
                -0.675090591730E-10, -0.574103274280E-12, -0.310888728940E-14, -0.104516093650E-16,
                -0.198892668780E-19, -0.163226974860E-22
            },
            SensorTypeParameter.States.K => new[]
            {
                -0.176004136860E-01, 0.389212049750E-01, 0.185587700320E-04, -0.994575928740E-07,
                0.318409457190E-09, -0.560728448890E-12, 0.560750590590E-15, -0.320207200030E-18,
                0.971511471520E-22, -0.121047212750E-25
            },
            SensorTypeParameter.States.J when temperature <= 760 => new[]
            {
                0.0, 0.503811878150E-01, 0.304758369300E-04, -0.856810657200E-07, 0.132281952950E-09,
                -0.170529583370E-12, 0.209480906970E-15, -0.125383953360E-18, 0.156317256970E-22
            },
            SensorTypeParameter.States.J => new[]
            {
                0.296456256810E+03, -0.149761277860E+01, 0.317871039240E-02, -0.318476867010E-05,
                0.157208190040E-08, -0.306913690560E-12
            },
            SensorTypeParameter.States.N when temperature < 0 => new[]
            {
                0.0, 0.261591059620E-01, 0.109574842280E-04, -0.938411115540E-07, -0.464120397590E-10,
                -0.263033577160E-11, -0.226534380030E-13, -0.760893007910E-16, -0.934196678350E-19
            },
            SensorTypeParameter.States.N => new[]
            {
                0.0, 0.259293946010E-01, 0.157101418800E-04, 0.438256272370E-07, -0.252611697940E-09,
                0.643118193390E-12, -0.100634715190E-14, 0.997453389920E-18, -0.608632456070E-21,
                0.208492293390E-24, -0.306821961510E-28
            },
            SensorTypeParameter.States.S when temperature <= 1064.18 => new[]
            {
                0.0, 0.540313308631E-02, 0.125934289740E-04, -0.232477968689E-07, 0.322028823036E-10,
                -0.331465196389E-13, 0.255744251786E-16, -0.125068871393E-19, 0.271443176145E-23
            },
            SensorTypeParameter.States.S when temperature <= 1664.5 => new[]
            {
                0.132900444085E+01, 0.334509311344E-02, 0.654805192818E-05, -0.164856259209E-08,
                0.129989605174E-13
            },
            SensorTypeParameter.States.S => new[]
            {
                0.146628232636E+03, -0.258430516752E+00, 0.163693574641E-03, -0.330439046987E-07,
                -0.943223690612E-14
            },
            SensorTypeParameter.States.B when temperature <= 630.615 => new[]
            {
                0.0, -0.246508183460E-03, 0.590404211710E-05, -0.132579316360E-08, 0.156682919010E-11,
                -0.169445292400E-14, 0.629903470940E-18
            },
            SensorTypeParameter.States.B => new[]
            {
                -0.389381686210E+01, 0.285717474700E-01, -0.848851047850E-04, 0.157852801640E-06,
                -0.168353448640E-09, 0.111097940130E-12, -0.445154310330E-16, 0.989756408210E-20,
                -0.937913302890E-24
            },
            _ => throw new ArgumentOutOfRangeException(nameof(sensorType), sensorType, "No thermocouple table for this sensor type")
        };

        var millivolts = coefficients.Select((coefficient, power) => coefficient * Math.Pow(temperature, power)).Sum();
        if (sensorType == SensorTypeParameter.States.K && temperature >= 0)
        {
            millivolts += 0.118597600000E+00 * Math.Exp(-0.118343200000E-03 * Math.Pow(temperature - 0.126968600000E+03, 2));
        }

        return millivolts;
    }
}
