/*
 * Adds an attenuation measurement to the device model. AttachParameters attaches two parameters:
 * an attenuation value parameter, limited to the range given at construction, and a source
 * parameter whose device value 1 selects the attenuation state. AttachSignals looks up that source
 * parameter through GetParameter<IMdcSourceParameter>() and maps the same attenuation state onto
 * process data subindex 1. This keeps the measurement signal and the source parameter on one
 * state.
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

public class AttenuationAddition : DeviceModelAdditionBase
{
    #region Constructors

    /// <summary>
    /// With no arguments the limits are 0 and 100, and the constructor does not check that the
    /// minimum is below the maximum.
    /// </summary>
    public AttenuationAddition(double attenuationValueMinRange = 0, double attenuationValueMaxRange = 100)
    {
        _attenuationValueMinRange = attenuationValueMinRange;
        _attenuationValueMaxRange = attenuationValueMaxRange;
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
                    new(MdcSourceParameter.States.AttenuationValue,
                        ioLinkIndex: "PI_ProcessDataIn_SubIndex1", numberFormat: NumberFormat.OneDecimal)
                });
    }

    public override void AttachParameters()
    {
        AttachParameter<AttenuationValueParameter>()
            .WithUpdateIntervalMs(1000)
            .WithMinLimit(_attenuationValueMinRange)
            .WithMaxLimit(_attenuationValueMaxRange);

        AttachParameter<MdcSourceParameter>()
            .WithState(new(1, MdcSourceParameter.States.AttenuationValue));
    }

    #endregion

    #region Private fields

    private readonly double _attenuationValueMaxRange;
    private readonly double _attenuationValueMinRange;

    #endregion
}
