/*
 * Adds a quality value refreshed every 1000 ms, a quality-bit threshold limited to 0 through 6553,
 * both with factor 0.1 and no unit, and the quality-bit state signal.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;

public class QualityAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<QualityValueLongParameter>()
            .WithUpdateIntervalMs(1000)
            .WithUnit(Unit.None)
            .WithFactor(0.1)
            .WithNumberFormat(NumberFormat.ThreeDecimal);
        // The limits 0 and 6553 are set on the same builder as the 0.1 factor, so they bound the
        // threshold.
        AttachParameter<QualityBitThresholdLongParameter>()
            .WithMinLimit(0)
            .WithMaxLimit(6553)
            .WithUnit(Unit.None)
            .WithFactor(0.1)
            .WithNumberFormat(NumberFormat.OneDecimal);
    }

    public override void AttachSignals()
    {
        AttachSignal<QualityBitStateSignal>();
    }
}
