/*
 * FFT data document placed under the monitoring tab, but only for devices that pass the checks in
 * IsAssociatedWithItemAndModel: a J1939 device and identity, M8F application firmware, and an FFT
 * addition on the device model. Attach and Detach switch device access restriction on and off for
 * the group.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.J1939.Device;
using Ralrarex.Common.J1939.Import.Dbc;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.Resources;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Addition;
using Ralrarex.Plugins.Sensors.R600V.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.R600V.Docs.Monitoring.SubDocs;

/// <summary>
/// The ViewModel for the FFT data document.
/// </summary>
public sealed class FftDataMonitoringDocViewModel : FftDataDocViewModelBase, IDependOnItemAndModel, IGroupAware<IHaveDeviceAccessRestriction>
{
    /// <inheritdoc />
    public FftDataMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IResourceManager resourceManager, IWindowManager windowManager,
                                         INotificationService notificationService, ILastUsedPathsService lastUsedPathsService) : base(deviceModelManager, resourceManager, windowManager, notificationService,
                                             lastUsedPathsService)
    { }

    /// <inheritdoc />
    public override int SortingIndex => 1;

    /// <inheritdoc />
    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        // Any other item model type rejects the document.
        var rootDevice = itemModel as J1939Device;
        if (rootDevice is null)
        {
            return false;
        }

        // The firmware text comes from this identity type; any other identity yields false.
        var deviceIdentity = rootDevice.Identity as J1939DeviceIdentity;
        if (deviceIdentity is null)
        {
            return false;
        }

        var firmwareVersion = R600VFirmwareVersion.CreateFromString(deviceIdentity.ApplicationFirmwareVersion);
        var deviceModel = _deviceModelManager.GetDeviceModelFor(rootDevice);

        // The || chain short-circuits, so FirmwareType is read only for a parsed, non-null
        // version, and the addition is checked only on M8F firmware.
        if (firmwareVersion is null || firmwareVersion.FirmwareType != FirmwareType.M8F || !(deviceModel.HasAddition<FftAddition>()))
        {
            return false;
        }

        // Reached only for an FFT-capable M8F device; the document then attaches to the monitoring
        // tab.
        return item is MonitoringTabbedDocViewModel;
    }

    /// <inheritdoc />
    public void Attach(IHaveDeviceAccessRestriction? instance)
    {
        // Null is ignored; otherwise access is restricted while attached.
        if (instance is not null)
            instance.RestrictDeviceAccess(true);
    }

    /// <inheritdoc />
    public void Detach(IHaveDeviceAccessRestriction? instance)
    {
        if (instance is not null)
            instance.RestrictDeviceAccess(false);
    }
}
