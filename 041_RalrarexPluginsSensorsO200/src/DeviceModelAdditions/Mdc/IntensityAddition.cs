/*
 * Adds an intensity measurement in the same shape as the attenuation addition. It attaches an
 * intensity value parameter refreshed every 1000 ms and limited from a fixed 0 up to a
 * caller-given maximum. It also attaches a source parameter whose device value 1 selects the
 * intensity state, and a measurement signal that maps that state onto process data subindex 1 with
 * one decimal. Unlike the other additions here, the maximum has no default, so callers must always
 * supply it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions.Mdc;

public class IntensityAddition : DeviceModelAdditionBase
{
    #region Constructors and destructors

    /// <summary>
    /// Only the upper limit is configurable, and the lower one always comes from the
    /// IntensityMinRange constant.
    /// </summary>
    public IntensityAddition(double intensityMaxRange)
    {
        _intensityMaxRange = intensityMaxRange;
    }

    #endregion

    #region Overrides

    public override void AttachSignals()
    {
        AttachSignal<MeasurementValueSignal>()
            .WithMultipleSources(GetParameter<IMdcSourceParameter>(),
                new List<NumericSignalDescription>
                {
                    // Mapping MeasurementValueSignal with CIID IO-Link Subindex1 - PI_ProcessDataIn_SubIndex1.
                    new(MdcSourceParameter.States.IntensityValue,
                        ioLinkIndex: "PI_ProcessDataIn_SubIndex1", numberFormat: NumberFormat.OneDecimal)
                });
    }

    public override void AttachParameters()
    {
        AttachParameter<IntensityValueParameter>()
            .WithUpdateIntervalMs(1000)
            .WithMinLimit(IntensityMinRange)
            .WithMaxLimit(_intensityMaxRange);

        AttachParameter<MdcSourceParameter>()
            .WithState(new(1, MdcSourceParameter.States.IntensityValue));
    }

    #endregion

    #region Private constants

    /// <summary>
    /// Lower limit of the intensity value parameter, the same for every instance.
    /// </summary>
    private const double IntensityMinRange = 0;

    #endregion

    #region Private fields

    private readonly double _intensityMaxRange;

    #endregion
}
