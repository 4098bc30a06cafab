/*
 * Presents one end of the pressure-to-signal mapping as a pressure in the current unit, computed
 * from the signal output coefficient and the calculated ZDeca offset; a subclass picks which
 * full-scale end it stands for through GetPressureParameter. The constructor hands reading, unit,
 * writing and limiting callbacks to the wrapped CalculatedFloatParameter. Writing one end keeps
 * the other end at its present calculated value and rewrites both the offset and the coefficient,
 * so the two ends are derived from one shared pair of values.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.Utils;
using System;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;

public abstract class CalculatedSignalOutputParameterBase : CalculatedFloatParameterDecoratorBase
{
    protected abstract IFloatParameter GetPressureParameter();

    protected CalculatedSignalOutputParameterBase(CalculatedFloatParameter parameter) : base(parameter)
    {
        parameter.CalcScaledValueFunc = CalcScaledValueFunc;
        parameter.CalcUnitFunc = CalcUnitFunc;
        parameter.WriteScaledValueAction = WriteScaledValueAction;
        parameter.CalcLimiterFunc = CalcLimiterFunc;
    }

    /// <summary>
    /// Keeps the entered end at least half the full-scale span away from the other end. value is
    /// the other end's current calculated value, and isMinParameter is true when that other end is
    /// the low one, that is, when this instance is the high end.
    /// </summary>
    private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> arg)
    {
        var lowRef = GetSourceParameter<CalculatedLowPressureRangeParameter>().ScaledValue;
        var highRef = GetSourceParameter<CalculatedHighPressureRangeParameter>().ScaledValue;

        var pressureParameter = GetDependingRangeParameter();
        var value = GetCalculatedRangeValue(pressureParameter);
        var isMinParameter = pressureParameter == GetSourceParameter<CalculatedLowPressureRangeParameter>();

        var (min, max) = DetermineAllowedRange(isMinParameter, value, lowRef, highRef);
        return new NumericLimiter(min, max);
    }

    /// <summary>
    /// The written value becomes this end and the other end keeps its present calculated value.
    /// Both ends are read before any write, so the ZDeca write does not change the coefficient's
    /// inputs.
    /// </summary>
    private void WriteScaledValueAction(ICollection<IDeviceParameter> arg1, double scaledValue)
    {
        var pressureParameter = GetDependingRangeParameter();

        double bpfs, hpfs;
        var lowPressureRangeParameter = GetSourceParameter<CalculatedLowPressureRangeParameter>();
        var highPressureRangeParameter = GetSourceParameter<CalculatedHighPressureRangeParameter>();
        if (pressureParameter == lowPressureRangeParameter)
        {
            bpfs = GetCalculatedRangeValue(lowPressureRangeParameter);
            hpfs = scaledValue;
        }
        else
        {
            bpfs = scaledValue;
            hpfs = GetCalculatedRangeValue(highPressureRangeParameter);
        }

        var lpfs = lowPressureRangeParameter.ScaledValue;
        var hpfsValue = highPressureRangeParameter.ScaledValue;

        WriteZDecaValue(lpfs, hpfsValue, bpfs, hpfs);
        WriteSignalCoefficientValue(lpfs, hpfsValue, bpfs, hpfs);
    }

    /// <summary>
    /// Returns the range parameter opposite to the one the subclass represents: low when this
    /// instance is the high end, otherwise high.
    /// </summary>
    private IFloatParameter GetDependingRangeParameter()
    {
        if (GetPressureParameter() == GetSourceParameter<CalculatedHighPressureRangeParameter>())
        {
            return GetSourceParameter<CalculatedLowPressureRangeParameter>();
        }

        return GetSourceParameter<CalculatedHighPressureRangeParameter>();
    }

    /// <summary>
    /// bpfs and hpfs here are the full-scale ends and bp and hp the desired ends; with the
    /// coefficient, this offset makes GetCalculatedRangeValue return bp for the low end and hp for
    /// the high.
    /// </summary>
    private void WriteZDecaValue(double bpfs, double hpfs, double bp, double hp)
    {
        var target = GetSourceParameter<CalculatedZDecaOffsetParameter>();
        // For a full scale of 0..100 and new ends 20..80: 100 * (20 / 60) - 0 = 33.33.
        var newValue = (hpfs - bpfs) * (bp / (hp - bp)) - bpfs;
        // NaN comes from hp equal to bp with bp zero, and then the offset stays unchanged.
        if (!double.IsNaN(newValue))
        {
            target.ScaledValue = (float) newValue;
        }
    }

    private void WriteSignalCoefficientValue(double bpfs, double hpfs, double bp, double hp)
    {
        SignalOutputCoefficientParameter target = GetSourceParameter<SignalOutputCoefficientParameter>();
        // For the same 0..100 and 20..80 case: 10000 * 100 / 60 = 16666.67, stored truncated as
        // 16666.
        var newValue = 10000d * ((hpfs - bpfs) / (hp - bp));
        if (!double.IsNaN(newValue))
        {
            target.Value = (long) newValue;
        }
    }

    private Unit CalcUnitFunc(ICollection<IDeviceParameter> arg)
    {
        return GetSourceParameter<PressureUnitParameter>().Unit;
    }

    private double CalcScaledValueFunc(ICollection<IDeviceParameter> arg)
    {
        return GetCalculatedRangeValue(GetPressureParameter());
    }

    /// <summary>
    /// With coefficient 16666 and offset 33.33, full-scale end 0 gives 0.6 * 33.33 = 20 and end 100
    /// gives 0.6 * 133.33 = 80.
    /// </summary>
    private double GetCalculatedRangeValue(IFloatParameter pressureParameter)
    {
        SignalOutputCoefficientParameter signalOutput = GetSourceParameter<SignalOutputCoefficientParameter>();
        var zDecaOffsetParameter = GetSourceParameter<CalculatedZDecaOffsetParameter>();

        return (10000d / signalOutput.Value) * (pressureParameter.ScaledValue + zDecaOffsetParameter.ScaledValue);
    }

    /// <summary>
    /// With full scale 0..100 the half limit is 50: a low end at 20 lets the high end range over
    /// 70..100, and a high end at 80 lets the low end range over 0..30.
    /// </summary>
    private (double min, double max) DetermineAllowedRange(bool isMinParameter, double value, double lowRef, double highRef)
    {
        var halfLimit = (highRef - lowRef) * 0.5;

        double min, max;
        if (isMinParameter)
        {
            min = Math.Min(value + halfLimit, highRef);
            max = highRef;
        }
        else
        {
            min = lowRef;
            max = Math.Max(value - halfLimit, lowRef);
        }

        if (min > max)
        {
            (max, min) = (min, max);
        }

        return (min, max);
    }
}
