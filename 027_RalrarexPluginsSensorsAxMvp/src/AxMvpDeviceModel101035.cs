/*
 * Declares a concrete AxMvp device model with no members of its own, so all of its behaviour comes
 * from AxMvpDeviceModelRtdBase.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.AxMvp.Base;

namespace Ralrarex.Plugins.Sensors.AxMvp;

/// <summary>
/// The primary constructor passes all four dependencies to the base unchanged.
/// </summary>
public sealed class AxMvpDeviceModel101035(
    ISensor sensor,
    IVariableSyncManager variableSyncManager,
    IDeviceCommandFactory deviceCommandFactory,
    IBuilderContainer builderContainer)
    : AxMvpDeviceModelRtdBase(sensor, variableSyncManager, deviceCommandFactory, builderContainer);
