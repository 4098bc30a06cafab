/*
 * FFT data document placed under the parametrization tab for devices that pass the same gate as
 * its monitoring counterpart: a J1939 device with a J1939 identity, application firmware that
 * parses to type M8F, and a device model carrying the FFT addition. It has no group-aware Attach
 * or Detach, so it does not touch device access restriction.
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
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.R600V.Docs.Parametrization.SubDocs;

/// <summary>
/// The ViewModel for the FFT data document.
/// </summary>
public sealed class FftDataParametrizationDocViewModel : FftDataDocViewModelBase, IDependOnItemAndModel
{
    /// <inheritdoc />
    public FftDataParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IResourceManager resourceManager, IWindowManager windowManager,
                                              INotificationService notificationService, ILastUsedPathsService lastUsedPathsService) : base(deviceModelManager, resourceManager, windowManager, notificationService,
                                                  lastUsedPathsService)
    { }

    /// <inheritdoc />
    public override int SortingIndex => 1;

    /// <inheritdoc />
    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        var rootDevice = itemModel as J1939Device;
        if (rootDevice is null)
        {
            return false;
        }

        var deviceIdentity = rootDevice.Identity as J1939DeviceIdentity;
        if (deviceIdentity is null)
        {
            return false;
        }

        // Parsing may give null; the device model is fetched before that result is checked.
        var firmwareVersion = R600VFirmwareVersion.CreateFromString(deviceIdentity.ApplicationFirmwareVersion);
        var deviceModel = _deviceModelManager.GetDeviceModelFor(rootDevice);

        // Short-circuits left to right: a null version fails before FirmwareType is read, and
        // non-M8F firmware fails before the addition lookup.
        if (firmwareVersion is null || firmwareVersion.FirmwareType != FirmwareType.M8F || !(deviceModel.HasAddition<FftAddition>()))
        {
            return false;
        }

        return item is ParametrizationTabbedDocViewModel;
    }
}
