/*
 * Declares a percentage level measurement whose minimum and maximum bound the first setpoints of
 * both channels and the level parameter. The bounds are stored at construction and read by the
 * Attach methods and the cut function. The measurement signal is described for the source
 * parameter's Level state, and state 1 of that parameter is offered as Level. The unit-code
 * parameter gets a state mapped to percent, and two histogram range parameters plus a resettable
 * level histogram set are attached.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;

public class LevelAddition : DeviceModelAdditionBase
{
    private readonly ushort _levelMaxRangeValue;
    private readonly ushort _levelMinRangeValue;

    /// <summary>
    /// The defaults span the full ushort range, 0 to 65535, so without arguments the limits cover
    /// every value the fields can hold.
    /// </summary>
    public LevelAddition(ushort levelMinRangeValue = 0, ushort levelMaxRangeValue = 65535)
        : base()
    {
        _levelMinRangeValue = levelMinRangeValue;
        _levelMaxRangeValue = levelMaxRangeValue;
    }

    public override void AttachSignals()
    {
        // Uses factor 1 with percent units, so the description adds no scaling.
        AttachSignal<MeasurementValueSignal>()
            .WithNaNThresholdForScaledValue(CutMeasurementValueSignalFunc)
            .WithMultipleSources(
                GetParameter<IMdcSourceParameter>(),
                new List<NumericSignalDescription>
                {
                    new(MdcSourceParameter.States.Level, TitleSource.Descriptor, UxxxDeviceModelBase.IdForPdiMeasurementSignal, 1, Unit.Percentage, NumberFormat.Default, maxValue: 100,
                        minValue: 0)
                });
    }

    public override void AttachParameters()
    {
        AttachParameter<Ssc1SetPoint1Parameter>().WithMinLimit(_levelMinRangeValue)
            .WithMaxLimit(_levelMaxRangeValue);
        AttachParameter<Ssc2SetPoint1Parameter>().WithMinLimit(_levelMinRangeValue)
            .WithMaxLimit(_levelMaxRangeValue);
        AttachParameter<LevelParameter>().WithMinLimit(_levelMinRangeValue)
            .WithMaxLimit(_levelMaxRangeValue);
        AttachParameter<MdcSourceParameter>()
            .WithState(new DeviceState(1L, MdcSourceParameter.States.Level));

        // The overwriting list holds a single state, raw value 1997, shown as percent.
        AttachParameter<MdcUnitCodeParameter>().WithOverwritingStates(new List<DeviceState>
        {
            new(1997L, Unit.Percentage)
        });

        AttachParameter<HistogramLevelLifeTimeRangeStartParameter>();
        AttachParameter<HistogramLevelLifeTimeRangeEndParameter>();
    }

    public override void AttachHistogramParameterSets()
    {
        AttachHistogramParameterSet<LevelResettableHistogramParameterSet>();
    }

    private double CutMeasurementValueSignalFunc(double value)
    {
        // Only the upper bound is checked, and only while Level is the active source: with a
        // maximum of 1000, a value of 1200 becomes NaN and 800 passes through.
        if (GetParameter<IMdcSourceParameter>().IsLevelActive() && value > _levelMaxRangeValue)
            return double.NaN;
        return value;
    }
}
