/*
 * Defines the RR30 variant 5007 device model, with its distance range, tolerance captions, model
 * additions and one extra parameter. Base-class behaviour is kept, and this class adds
 * variant-specific pieces through overrides.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Peak;
using Ralrarex.Plugins.Sensors.RR30.Additions;
using Ralrarex.Plugins.Sensors.RR30.Additions.MDC;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.RR30;

public sealed class RR30DeviceModel5007 : RR30DeviceModelBase
{
    /// <summary>
    /// These limits are also passed into DoublePeakMDCAddition in CreateModelAdditions, so changing
    /// them changes that addition's range as well.
    /// </summary>
    public override long DistanceMinRangeValue => 300;
    public override long DistanceMaxRangeValue => 80000;

    public RR30DeviceModel5007(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
        // Runs after the base constructor, so these captions replace whatever the base had stored
        // in these inherited fields.
        _nearRangeTitle = "Near tolerance";
        _farRangeTitle = "Far tolerance";
    }

    /// <summary>
    /// Returns a fresh set of addition instances on each call. The boolean constructor arguments
    /// are passed through unchanged from here.
    /// </summary>
    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
    {
        return [
            new DigitalOutput2Addition(),
            new InputModeAddition(),
            new OutputFilterChannel2Addition(),
            new DoublePeakMDCAddition(DistanceMinRangeValue, DistanceMaxRangeValue, true),
            new ReflectorAddition(),
            new PowerSupplyAddition(),
            new DeviceTemperatureAddition(),
            new OperationTimeAddition(),
            new LedSettingsAddition(),
            new ActiveProfileAddition(true),
            new BootCyclesLifeTimeAddition(),
            new TemperatureHistogramAddition(),
            new VoltageHistogramAddition(),
            new ReflectorApplicationProfilesAddition(),
            new MeasurementModeAddition(false),
            new TeachChannelSelectionAddition(true),
            new TeachModeAddition(true)
            ];
    }

    protected override void AttachParameters()
    {
        // The base parameters are attached first, and then PeakSelectionParameter is added on top
        // of them for this variant only.
        base.AttachParameters();

        AttachParameter<PeakSelectionParameter>();
    }
}
