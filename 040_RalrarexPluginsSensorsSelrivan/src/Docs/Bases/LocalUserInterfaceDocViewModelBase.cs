/*
 * Base for the local user interface doc of a Selrivan device, which attaches to a tabbed doc only
 * for IO-Link sensors whose device model carries LED settings. IsMonitoringDoc chooses whether the
 * host is the monitoring or the parametrization tabbed doc, and the doc adds no components of its
 * own.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Selrivan.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Parametrization;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases;

public abstract class LocalUserInterfaceDocViewModelBase : DeviceDocBaseViewModel<SelrivanDeviceModelBase>, IDependOnItemAndModel
{
    /// <summary>
    /// Left false, the doc pairs with ParametrizationTabbedDocViewModel instead of the monitoring
    /// tabbed doc.
    /// </summary>
    protected bool IsMonitoringDoc;

    protected LocalUserInterfaceDocViewModelBase(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
        DisplayName = DocTitles.LocalUserInterface;
    }

    #region Public Properties

    public override int SortingIndex => 3;

    #endregion

    #region Public Methods

    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        // Check if the given item model is an IO-Link sensor.
        if (itemModel is not IIoLinkSensor sensor)
            return false;

        // Check if the given item is the correct doc.
        var isCorrectDoc = IsMonitoringDoc
                               ? item is MonitoringTabbedDocViewModel
                               : item is ParametrizationTabbedDocViewModel;

        if (!isCorrectDoc)
            return false;

        var deviceModel = GetDeviceModelFor(sensor);
        // A sensor with no device model, or one without LedSettingsAddition, gives false;
        // comparing with true turns the null case into false.
        return deviceModel?.HasAddition<LedSettingsAddition>() == true;
    }

    #endregion

    #region Protected Methods

    protected override void InitializeDeviceDocComponents()
    {
    }

    #endregion
}
