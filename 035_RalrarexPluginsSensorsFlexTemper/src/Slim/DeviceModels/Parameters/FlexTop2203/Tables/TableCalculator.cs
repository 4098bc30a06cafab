using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203.Tables;

/// <summary>
/// The tables the transmitter linearises with, from a thermocouple's table: a voltage in the
/// device's code (5 µV steps offset by 20000, as its fixed cold-junction register holds it), a
/// temperature in its measurement code (0.025 °C steps offset by -250 °C), the output as the part of
/// the range from LRV (0) to URV (65535). Voltages between the table's points are interpolated
/// linearly.
/// </summary>
public static class TableCalculator
{
    private const int MaxTablePoints = 30;
    private const double ColdJunctionMinimum = -50;
    private const double ColdJunctionMaximum = 130;

    /// <summary>
    /// The thermocouple's voltage (µV) at a temperature (°C).
    /// </summary>
    public static double CalculatePoint(double temperature, TcSpec tcSpec)
    {
        var points = Enumerable.Range(0, tcSpec.Length).Where(i => tcSpec.Ok[i])
            .Select(i => (Temperature: (double)tcSpec.T_Temp[i], Voltage: (double)tcSpec.T_Volt[i])).ToList();
        return Interpolate(points, temperature);
    }

    /// <summary>
    /// 30 points (the device's table entries) evenly spread over LRV to URV (given in °F when fahrenheit is set): the
    /// thermocouple's voltage code in, the part of the range out.
    /// </summary>
    public static ResultTable CalculateTCTable(TcSpec tcSpec, float lrv, float urv, bool fahrenheit)
    {
        var lower = fahrenheit ? UnitConverter.ConvertUnit(lrv, Unit.Fahrenheit, Unit.Celsius) : lrv;
        var upper = fahrenheit ? UnitConverter.ConvertUnit(urv, Unit.Fahrenheit, Unit.Celsius) : urv;
        var input = new ushort[MaxTablePoints];
        var output = new ushort[MaxTablePoints];
        for (var i = 0; i < MaxTablePoints; i++)
        {
            var temperature = lower + (upper - lower) * i / (MaxTablePoints - 1);
            input[i] = ToVoltageCode(CalculatePoint(temperature, tcSpec));
            output[i] = ToRangeCode(i, MaxTablePoints - 1);
        }

        return new ResultTable { Input = input, Output = output };
    }

    /// <summary>
    /// The cold-junction table: the temperature code in, the thermocouple's voltage code out, from
    /// the type's reference cold-junction pairs or, where it has none, from its table's points
    /// between -50 °C and 130 °C.
    /// </summary>
    public static ResultTable CalculetCJCTable(TcSpec tcSpec)
    {
        var pairs = tcSpec.RcjTable is { Length: > 0 }
            ? tcSpec.RcjTable.Select(pair => (Temperature: (double)pair.Item1, Voltage: (double)pair.Item2))
            : Enumerable.Range(0, tcSpec.Length).Where(i => tcSpec.Ok[i])
                .Select(i => (Temperature: (double)tcSpec.T_Temp[i], Voltage: (double)tcSpec.T_Volt[i]))
                .Where(point => point.Temperature is >= ColdJunctionMinimum and <= ColdJunctionMaximum);
        var points = pairs.Take(MaxTablePoints).ToList();
        return new ResultTable
        {
            Input = points.Select(point => ToTemperatureCode(point.Temperature)).ToArray(),
            Output = points.Select(point => ToVoltageCode(point.Voltage)).ToArray()
        };
    }

    /// <summary>
    /// A straight line for a millivolt input: the voltage codes of LRV and URV (mV) in, the start
    /// and end of the range out.
    /// </summary>
    public static ResultTable Calculate2PointLinearization(float lrv, float urv)
    {
        return new ResultTable
        {
            Input = new[] { ToVoltageCode(lrv * 1000d), ToVoltageCode(urv * 1000d) },
            Output = new[] { ToRangeCode(0, 1), ToRangeCode(1, 1) }
        };
    }

    private static double Interpolate(IReadOnlyList<(double Temperature, double Voltage)> points, double temperature)
    {
        if (points.Count == 0)
        {
            return double.NaN;
        }

        if (points.Count == 1)
        {
            return points[0].Voltage;
        }

        // The segment holding the temperature; outside the table the end segment goes on.
        var index = 1;
        while (index < points.Count - 1 && points[index].Temperature < temperature)
        {
            index++;
        }

        var (t0, v0) = points[index - 1];
        var (t1, v1) = points[index];
        return v0 + (v1 - v0) * (temperature - t0) / (t1 - t0);
    }

    private static ushort ToVoltageCode(double microvolts) =>
        (ushort)Math.Clamp(Math.Round(microvolts / 5 + 20000, MidpointRounding.AwayFromZero), 0, ushort.MaxValue);

    private static ushort ToTemperatureCode(double celsius) =>
        (ushort)Math.Clamp(Math.Round((celsius + 250) / 0.025, MidpointRounding.AwayFromZero), 0, ushort.MaxValue);

    private static ushort ToRangeCode(int point, int lastPoint) => (ushort)Math.Round(ushort.MaxValue * (double)point / lastPoint);
}
