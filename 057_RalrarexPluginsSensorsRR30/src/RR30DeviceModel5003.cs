/*
 * Defines a model variant with the same 100 to 80000 distance range and nearly the same additions
 * as RR30DeviceModel5001, but with a second digital output in place of an analog one. Dependencies
 * pass straight to the base constructor. Only the range properties and the addition list set this
 * variant apart.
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

public sealed class RR30DeviceModel5003 : RR30DeviceModelBase
{
    /// <summary>
    /// These limits feed only the single-peak MDC addition. No separate analog range is declared
    /// because this model has no analog output addition.
    /// </summary>
    public override long DistanceMinRangeValue => 100;
    public override long DistanceMaxRangeValue => 80000;
    
    public RR30DeviceModel5003(ISensor sensor, IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) :
            base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
    {
        // Returns a new array on each call. The boolean arguments match those that
        // RR30DeviceModel5001 passes.
        return new IDeviceModelAddition[]
        {
            new DigitalOutput2Addition(),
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
