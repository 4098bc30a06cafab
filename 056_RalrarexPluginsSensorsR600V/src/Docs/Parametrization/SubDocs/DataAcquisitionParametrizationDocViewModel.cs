using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.Resources;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;
using Ralrarex.Plugins.Sensors.R600V.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.R600V.Docs.Parametrization.SubDocs;

/// <summary>
/// The ViewModel for the raw data acquisition document (debug).
/// </summary>
public sealed class DataAcquisitionParametrizationDocViewModel : DataAcquisitionDocViewModelBase
{
    /// <inheritdoc />
    public DataAcquisitionParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IResourceManager resourceManager, IWindowManager windowManager,
                                                      INotificationService notificationService, ILastUsedPathsService lastUsedPathsService) : base(deviceModelManager, resourceManager, windowManager, notificationService,
                                                          lastUsedPathsService)
    { }

    /// <inheritdoc />
    public override int SortingIndex => 1;

    /// <inheritdoc />
    public override bool IsAssociatedWithItem(IAssociableItem item) => item is ParametrizationTabbedDocViewModel;
}
