using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters.Base;

/// <summary>
/// A pressure calculated from its raw pressure-scale source (a raw long or float count) in the unit
/// of the <see cref="PressureUnitParameter"/>, over the cell limits (in mbar) of the
/// <see cref="CellTypeLimitsParameterCalculated"/>. The sensor offset counts as an offset (no cell
/// lower limit added). A writable one turns a value set on it back into a count and writes it to its
/// raw source.
/// </summary>
public abstract class PScaleFloatParameterBase : CalculatedFloatParameterDecoratorBase
{
    protected PScaleFloatParameterBase(CalculatedFloatParameter parameter, bool isWritable) : base(parameter)
    {
        parameter.CalcScaledValueFunc = CalcScaledValue;
        parameter.CalcUnitFunc = CalcUnit;
        if (isWritable)
        {
            parameter.WriteScaledValueAction = WriteScaledValue;
        }
    }

    private static IDeviceParameter GetRawSource(ICollection<IDeviceParameter> sources)
    {
        return (IDeviceParameter)sources.OfType<RawPScaleLongParameterDecoratorBase>().FirstOrDefault()
               ?? sources.OfType<RawPScaleFloatParameterDecoratorBase>().FirstOrDefault();
    }

    private static Unit CalcUnit(ICollection<IDeviceParameter> sources)
    {
        return sources.OfType<PressureUnitParameter>().FirstOrDefault()?.Unit ?? Unit.None;
    }

    /// <summary>
    /// The cell's upper and lower limits in bar, the unit and whether the raw source is an offset;
    /// false while a source or the cell limits are missing.
    /// </summary>
    private static bool TryGetScale(ICollection<IDeviceParameter> sources, out double upperBar, out double lowerBar,
        out Unit unit, out bool isOffset)
    {
        var limiter = sources.OfType<CellTypeLimitsParameterCalculated>().FirstOrDefault()?.Limiter;
        var unitParameter = sources.OfType<PressureUnitParameter>().FirstOrDefault();
        upperBar = (limiter?.Max ?? 0) * 0.001;
        lowerBar = (limiter?.Min ?? 0) * 0.001;
        unit = unitParameter?.Unit ?? Unit.None;
        isOffset = GetRawSource(sources) is AutoAdjustBetaLongParameter;
        return limiter != null && unitParameter != null && GetRawSource(sources) != null;
    }

    private static double CalcScaledValue(ICollection<IDeviceParameter> sources)
    {
        if (!TryGetScale(sources, out var upperBar, out var lowerBar, out var unit, out var isOffset))
        {
            return double.NaN;
        }

        var rawValue = GetRawSource(sources) switch
        {
            RawPScaleLongParameterDecoratorBase longSource => longSource.Value,
            RawPScaleFloatParameterDecoratorBase floatSource => floatSource.Value,
            _ => double.NaN
        };
        return PScaleHandler.PScaleToUnit(rawValue, upperBar, lowerBar, unit, isOffset);
    }

    private static void WriteScaledValue(ICollection<IDeviceParameter> sources, double value)
    {
        if (!TryGetScale(sources, out var upperBar, out var lowerBar, out var unit, out var isOffset))
        {
            return;
        }

        var rawValue = PScaleHandler.UnitToPScale(value, upperBar, lowerBar, unit, isOffset);
        switch (GetRawSource(sources))
        {
            case RawPScaleLongParameterDecoratorBase longSource:
                longSource.Value = (long)Math.Round(rawValue);
                break;
            case RawPScaleFloatParameterDecoratorBase floatSource:
                floatSource.Value = (float)rawValue;
                break;
        }
    }
}
