/*
 * Sealed device model that adds one VoltageAnalogOutputAddition and extends the base parameter
 * set. After the base parameters are attached, it attaches CsProcessValueUnitParameter,
 * MdcUnitCodeParameter and FsProcessValueUnitParameter. All three receive the same seven-entry
 * list of device states through WithOverwritingStates.
 */
namespace Ralrarex.Plugins.Sensors.SELTETOR;

using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Customer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Factory;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.SELTETOR.DeviceModelAdditions;
using DeviceState = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States.DeviceState;

public sealed class SELTETORDeviceModel60007 : SELTETORDeviceModelBase
{
    #region constructors and destructors

    public SELTETORDeviceModel60007(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer) : base(sensor, variableSyncManager,
        deviceCommandFactory, builderContainer)
    {
    }

    #endregion

    #region methods

    /// <summary>
    /// Returns a new single-element array on each call, so this model contributes exactly one
    /// VoltageAnalogOutputAddition.
    /// </summary>
    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
    {
        return new IDeviceModelAddition[]
        {
            new VoltageAnalogOutputAddition()
        };
    }

    protected override void AttachParameters()
    {
        // Calling the base first keeps the base class's parameters attached. Omitting this call
        // would leave only the three parameters attached below.
        base.AttachParameters();

        // Each entry pairs a numeric code with a Unit, for example 1088 with
        // Unit.VolumeInCubicMeter. The same list is passed to all three parameters, so an entry
        // added here reaches each of them.
        var deviceStates = new List<DeviceState>
        {
            new(1088, Unit.VolumeInCubicMeter),
            new(1092, Unit.CubicFeet),
            new(1120, Unit.OilBarrelPerDay),
            new(1121, Unit.GasBarrelPerDay),
            new(1122, Unit.BarrelsPerMinute),
            new(1698, Unit.GallonsPerMinute),
            new(1699, Unit.UsGallonsPerMinute)
        };

        // The three calls use identical states, so the Cs, Mdc and Fs unit parameters offer the
        // same seven code and unit pairs.
        this.AttachParameter<CsProcessValueUnitParameter>().WithOverwritingStates(deviceStates);
        this.AttachParameter<MdcUnitCodeParameter>().WithOverwritingStates(deviceStates);
        this.AttachParameter<FsProcessValueUnitParameter>().WithOverwritingStates(deviceStates);
    }

    #endregion
}
