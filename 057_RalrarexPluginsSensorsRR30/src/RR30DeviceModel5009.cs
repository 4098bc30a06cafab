/*
 * Defines a shorter-range model variant, limited to 18000, with an analog output. Its reduced
 * addition set leaves out the histogram, power supply, temperature, operation time, LED, active
 * profile and boot-cycle features that the other variants include.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.RR30.Additions;
using Ralrarex.Plugins.Sensors.RR30.Additions.MDC;

namespace Ralrarex.Plugins.Sensors.RR30;

public sealed class RR30DeviceModel5009 : RR30DeviceModelBase
{
    public override long DistanceMinRangeValue => 100;
    public override long DistanceMaxRangeValue => 18_000;
    /// <summary>
    /// The analog range, 200 to 12000, sits inside the 100 to 18000 distance range. Unlike in
    /// RR30DeviceModel5001, these properties are public.
    /// </summary>
    public long AnalogDistanceMinRangeValue => 200;
    public long AnalogDistanceMaxRangeValue => 12_000;

    public RR30DeviceModel5009(ISensor sensor, IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) :
            base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
    {
        // Each call builds new addition instances. The MDC addition takes the full distance range,
        // and the analog addition takes the narrower one.
        return new IDeviceModelAddition[]
        {
            new AnalogOutputAddition(AnalogDistanceMinRangeValue, AnalogDistanceMaxRangeValue),
            new ExtendedSignalProcessingAddition(),
            new DisruptionFilterAddition(),
            new SinglePeakMDCAddition(DistanceMinRangeValue, DistanceMaxRangeValue),
            new SscSwitchModeSinglePointAddition(),
            new RegularApplicationProfilesAddition(),
            new MeasurementModeAddition(true),
            new TeachChannelSelectionAddition(false),
            new TeachModeAddition(false)
        };
    }
}
