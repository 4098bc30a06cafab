/*
 * Sealed device model that does not override CreateModelAdditions, so its additions come from
 * SELTETORDeviceModelBase. It only extends parameter attachment, giving three unit parameters one
 * shared list of seven device states.
 */
namespace Ralrarex.Plugins.Sensors.SELTETOR;

using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Customer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Factory;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;
using DeviceState = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States.DeviceState;

public sealed class SELTETORDeviceModel60011 : SELTETORDeviceModelBase
{
    #region constructors and destructors

    public SELTETORDeviceModel60011(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer) : base(sensor, variableSyncManager,
        deviceCommandFactory, builderContainer)
    {
    }

    #endregion

    #region methods

    protected override void AttachParameters()
    {
        // Calling the base first keeps the base class's parameters attached. Omitting this call
        // would leave only the three parameters attached below.
        base.AttachParameters();

        // Each entry pairs a numeric code with a Unit, for example 1698 with
        // Unit.GallonsPerMinute. The same list is passed to all three parameters, so an entry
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
