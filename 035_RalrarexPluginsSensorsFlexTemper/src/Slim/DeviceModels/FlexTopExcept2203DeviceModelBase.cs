/*
 * Extends the slim Flex device model with the temperature parameter set and keeps the TMin and
 * TMax range in step with the sensor type. AttachParameters registers the sensor-type, range,
 * offset, current, zoom, damping and AD parameters, and scales cable resistance by
 * SpecificValues.Resolution. Initialize subscribes a handler to sensor-type changes, and Dispose
 * removes it. The handler remembers the last sensor type. When a change synced with the device
 * moves between RTD and resistance-type sensors, it writes a default range derived from
 * SpecificValues.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Extensions;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels;

public class FlexTopExcept2203DeviceModelBase : FlexTopSlimDeviceModelBase
{
    /// <summary>
    /// Sensor type seen at the previous change, and null until the first one. Null matches no RTD
    /// state, so a first synced change to RTD resets the range, while a first change to ohm or
    /// potmeter does not.
    /// </summary>
    private SensorTypeClassParameter.States? _previousSensorType;

    public FlexTopExcept2203DeviceModelBase(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer,
        IFlexParameterValueChangeHandlerFactory flexParameterValueChangeHandlerFactory) :
        base(sensor, variableSyncManager, deviceCommandFactory, builderContainer, flexParameterValueChangeHandlerFactory)
    {
    }

    /// <summary>
    /// Must be assigned before AttachParameters runs, because Resolution is read there for the
    /// cable resistance factor.
    /// </summary>
    public DeviceSpecificValues SpecificValues { get; protected set; } = null!;

    public override void Dispose()
    {
        GetParameter<SensorTypeClassParameter>().ValueChanged -= SensorTypeClass_ValueChanged;
        base.Dispose();
    }

    public override void Initialize()
    {
        base.Initialize();

        // Dispose removes this same handler, so the pair must stay matched.
        GetParameter<SensorTypeClassParameter>().ValueChanged += SensorTypeClass_ValueChanged;
    }

    protected override void AttachParameters()
    {
        base.AttachParameters();

        AttachParameter<SensorTypeClassParameter>();
        AttachParameter<TMinParameter>();
        AttachParameter<TMaxParameter>();
        AttachParameter<CableResistanceParameter>().WithFactor(SpecificValues.Resolution);
        AttachParameter<SensorOffsetParameter>();
        AttachParameter<SensorOffsetCalculatedParameter>();
        AttachParameter<SensorOffsetCalculatedLimitProvidingParameter>();
        AttachParameter<MinCurrentParameter>();
        AttachParameter<DacResolutionParameter>();
        AttachParameter<OutputCurrentLowerLimitCalculatedParameter>();
        AttachParameter<OutputCurrentUpperLimitCalculatedParameter>();
        AttachParameter<ZoomMinParameter>();
        AttachParameter<ZoomMinCalculatedParameter>();
        AttachParameter<ZoomMaxParameter>();
        AttachParameter<ZoomMaxCalculatedParameter>();
        AttachParameter<DampingParameter>();
        AttachParameter<DampingCalculatedParameter>();
        AttachParameter<AlarmValueParameter>();
        AttachParameter<ScaleCalculatedParameter>();
        AttachParameter<AdjustLineXParameter>();
        AttachParameter<AdcRunThroughParameter>();
        AttachParameter<ADValueParameter>();
        AttachParameter<ADMinParameter>();
        AttachParameter<ADMaxParameter>();
        AttachParameter<AlfaParameter>();
        AttachParameter<BetaParameter>();
    }

    private void SensorTypeClass_ValueChanged(object? sender, ValueChangedEventArgs<object> e)
    {
        var sensorTypeClassParameter = GetParameter<SensorTypeClassParameter>();

        // temporary measurement suspending
        GetService<DeviceMeasurementService>().MeasurementEnabled = false;

        // Changes outside the SyncWithDevice state only update the remembered type and never
        // rewrite TMin or TMax. Measurement stays disabled on this path as well.
        if (sensorTypeClassParameter.VariableState != VariableState.SyncWithDevice)
        {
            _previousSensorType = (SensorTypeClassParameter.States)sensorTypeClassParameter.Value;

            return;
        }

        var sensorTypeParameter = GetParameter<SensorTypeClassParameter>();
        var tMin = GetParameter<TMinParameter>();
        var tMax = GetParameter<TMaxParameter>();

        if (sensorTypeParameter.IsRtd())
        {
            // The range is reset only when switching into RTD from a non-RTD or unknown type, so
            // switching between RTD wirings keeps the existing limits.
            if (_previousSensorType is not (SensorTypeClassParameter.States.Rtd2Wire or SensorTypeClassParameter.States.Rtd3Wire or SensorTypeClassParameter.States.Rtd4Wire))
            {
                // Rounding happens before the division, so this equals 40 times the rounded
                // shifted value. For example, a TemperatureLrvMinimum of -200 gives Round(50) /
                // 0.025 = 2000.
                tMin.Value = (long)((Math.Round(SpecificValues.TemperatureLrvMinimum + 250) / 0.025));
                tMax.Value = (long)((Math.Round(SpecificValues.TemperatureUrvMaximum + 250) / 0.025));
            }
        }
        else if (sensorTypeParameter.IsOhmOrPotmeter())
        {
            // Resistance defaults are written only when leaving an RTD type. Moving between ohm
            // and potmeter, or from null, keeps the current values.
            if (_previousSensorType is SensorTypeClassParameter.States.Rtd2Wire or SensorTypeClassParameter.States.Rtd3Wire or SensorTypeClassParameter.States.Rtd4Wire)
            {
                // The division and rounding come first, and the offset is added afterwards. For
                // example, ResistanceMinimum 100, ResistanceFactor 0.5 and ResistanceOffset 10
                // give Round(200) + 10 = 210.
                tMin.Value = (long)(Math.Round(SpecificValues.ResistanceMinimum / SpecificValues.ResistanceFactor) + SpecificValues.ResistanceOffset);
                tMax.Value = (long)(Math.Round(SpecificValues.ResistanceMaximum / SpecificValues.ResistanceFactor) + SpecificValues.ResistanceOffset);
            }
        }

        // Recorded after the range update, so the comparisons above see the type that was active
        // before this change.
        _previousSensorType = (SensorTypeClassParameter.States)sensorTypeClassParameter.Value;
    }
}
