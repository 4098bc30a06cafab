/*
 * Adds a distance measurement. AttachParameters gives the source parameter a state where device
 * value 1 means a distance inside the measuring range. AttachSignals binds that same state to
 * process data subindex 1 as a millimetre value. Unlike the other MDC additions, this one attaches
 * no separate value parameter and no range limits.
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

public class DistanceAddition : DeviceModelAdditionBase
{
    public override void AttachSignals()
    {
        AttachSignal<MeasurementValueSignal>()
            .WithMultipleSources(GetParameter<IMdcSourceParameter>(),
                new List<NumericSignalDescription>
                {
                    // Mapping MeasurementValueSignal with CIID IO-Link Subindex1 - PI_ProcessDataIn_SubIndex1.
                    new(MdcSourceParameter.States.DistanceInsideMeasuringRange,
                        ioLinkIndex: "PI_ProcessDataIn_SubIndex1", unit: Unit.Millimeter, numberFormat: NumberFormat.ThreeDecimal, factor: 0.1)
                });
    }

    public override void AttachParameters()
    {
        AttachParameter<MdcSourceParameter>()
            .WithState(new(1, MdcSourceParameter.States.DistanceInsideMeasuringRange));
    }
}
