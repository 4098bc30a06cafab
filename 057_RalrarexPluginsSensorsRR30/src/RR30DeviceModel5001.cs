/*
 * Defines one sensor model variant on top of RR30DeviceModelBase by fixing its distance limits and
 * choosing which feature additions it offers. All dependencies pass unchanged to the base
 * constructor. What sets this variant apart comes only from the overridden range properties and
 * the addition list returned by CreateModelAdditions.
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

public sealed class RR30DeviceModel5001 : RR30DeviceModelBase
{
    /// <summary>
    /// Full distance range, 100 to 80000, which is passed to the single-peak MDC addition below.
    /// </summary>
    public override long DistanceMinRangeValue => 100;
    public override long DistanceMaxRangeValue => 80000;
    
    /// <summary>
    /// Analog output range, 200 to 60000, lies inside the full distance range. Being private, it is
    /// used only to build the analog output addition.
    /// </summary>
    private long AnalogDistanceMinRangeValue => 200;
    private long AnalogDistanceMaxRangeValue => 60000;
    
    public RR30DeviceModel5001(ISensor sensor, IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) :
        base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    /// <summary>
    /// A new array is built on every call, so each call yields fresh addition instances.
    /// </summary>
    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
    {
        return new IDeviceModelAddition[]
        {
            new AnalogOutputAddition(AnalogDistanceMinRangeValue, AnalogDistanceMaxRangeValue),
            new ExtendedSignalProcessingAddition(),
            new DisruptionFilterAddition(),
            new SinglePeakMDCAddition(DistanceMinRangeValue, DistanceMaxRangeValue),
            new SscSwitchModeSinglePointAddition(),
            new VelocityAndDistanceHistogramAddition(),
            new PowerSupplyAddition(),
            new DeviceTemperatureAddition(),
            new OperationTimeAddition(),
            new LedSettingsAddition(),
            new ActiveProfileAddition(false),
            new BootCyclesLifeTimeAddition(),
            new TemperatureHistogramAddition(),
            new VoltageHistogramAddition(),
            new RegularApplicationProfilesAddition(),
            new MeasurementModeAddition(true),
            new TeachChannelSelectionAddition(false),
            new TeachModeAddition(false)
        };
    }
}
