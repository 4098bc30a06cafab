/*
 * Raw data acquisition document shown as a sub-tab of the monitoring tabbed document, with sorting
 * index 1. As a group-aware document it switches device access restriction on for a group when
 * attached and off again when detached, so the two calls form a pair.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.Resources;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;
using Ralrarex.Plugins.Sensors.R600V.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.R600V.Docs.Monitoring.SubDocs;

/// <summary>
/// The ViewModel for the raw data acquisition document (debug).
/// </summary>
public sealed class DataAcquisitionMonitoringDocViewModel : DataAcquisitionDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
{
    /// <inheritdoc />
    public DataAcquisitionMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IResourceManager resourceManager, IWindowManager windowManager,
                                                 INotificationService notificationService, ILastUsedPathsService lastUsedPathsService) : base(deviceModelManager, resourceManager, windowManager, notificationService,
                                                     lastUsedPathsService)
    { }

    /// <inheritdoc />
    public override int SortingIndex => 1;

    /// <inheritdoc />
    public void Attach(IHaveDeviceAccessRestriction? instance)
    {
        // A null instance is ignored; otherwise access stays restricted while the group is
        // attached to this document.
        if (instance is not null)
            instance.RestrictDeviceAccess(true);
    }

    /// <inheritdoc />
    public void Detach(IHaveDeviceAccessRestriction? instance)
    {
        // Mirrors Attach: it lifts the restriction by passing false, again skipping null.
        if (instance is not null)
            instance.RestrictDeviceAccess(false);
    }

    /// <inheritdoc />
    public override bool IsAssociatedWithItem(IAssociableItem item) => item is MonitoringTabbedDocViewModel;
}
