/*
 * Adds a quality measurement. AttachParameters attaches a quality value parameter refreshed every
 * 1000 ms and a quality bit threshold parameter. Both are unitless and limited to 0 through the
 * maximum given at construction, which is 32000 by default. It also attaches a source parameter
 * whose device value 2 selects the quality state. AttachSignals looks up that source parameter and
 * maps the quality state onto process data subindex 1 as a unitless one-decimal value.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions.Mdc;

public class QualityAddition : DeviceModelAdditionBase
{
    #region Constructors

    public QualityAddition(double qualityMaxRange = 32000)
    {
        _qualityMaxRange = qualityMaxRange;
    }

    #endregion

    #region Overrides

    public override void AttachSignals()
    {
        AttachSignal<MeasurementValueSignal>()
            .WithMultipleSources(GetParameter<IMdcSourceParameter>(),
                new List<NumericSignalDescription>
                {
                    new(MdcSourceParameter.States.QualityValue,
                        ioLinkIndex: "PI_ProcessDataIn_SubIndex1",
                        unit: Unit.None, numberFormat: NumberFormat.OneDecimal)
                });
    }

    public override void AttachParameters()
    {
        AttachParameter<QualityValueLongParameter>()
            .WithUpdateIntervalMs(1000)
            .WithUnit(Unit.None)
            .WithMinLimit(QualityMinRange)
            .WithMaxLimit(_qualityMaxRange);

        // The value and the threshold share one range, so the threshold can be set anywhere the
        // value itself can reach, for example 0 through 32000 with the default maximum.
        AttachParameter<QualityBitThresholdLongParameter>()
            .WithUnit(Unit.None)
            .WithMinLimit(QualityMinRange)
            .WithMaxLimit(_qualityMaxRange);

        // This addition uses device value 2 for its source state, where the attenuation, distance
        // and intensity additions use 1.
        AttachParameter<MdcSourceParameter>()
            .WithState(new(2, MdcSourceParameter.States.QualityValue));
    }

    #endregion

    #region Private constants

    private const double QualityMinRange = 0;
    private const Unit QualityUnit = Unit.None;

    #endregion

    #region Private fields

    private readonly double _qualityMaxRange;

    #endregion
}
