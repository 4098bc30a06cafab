/*
 * Base for hub simulator docs tied to an H501xx device model, shown only for DevicePage items.
 * When the doc components are initialized, it builds one MvpHubViewModel from the device's hub
 * title and model, with two flags: whether the model is an MVP12 variant and whether the derived
 * doc monitors.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.H501xx.Base;
using Ralrarex.Plugins.Sensors.H501xx.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.UserControls.Hub;

namespace Ralrarex.Plugins.Sensors.H501xx.Docs.Bases;

public abstract class HubSimulatorDocBaseViewModel :
    DeviceDocBaseViewModel<H501xxDeviceModelBase>
{
    protected HubSimulatorDocBaseViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager) { }


    public override int SortingIndex => 1;

    public override bool IsAssociatedWithItem(IAssociableItem item)
        => item is DevicePage;


    /// <summary>
    /// Each derived doc sets this, and it is passed unchanged to the hub view model.
    /// </summary>
    protected abstract bool IsMonitoringDoc { get; }


    protected override void InitializeDeviceDocComponents()
    {
        // The "is" check is also true for any subclass of H501xxDeviceModelMvp12Base.
        var isDeviceMVP12 = DeviceModel is H501xxDeviceModelMvp12Base;

        var mvpHubViewModel = new MvpHubViewModel(DeviceModel.HubTitle, DeviceModel, isDeviceMVP12, IsMonitoringDoc);
        AddDeviceDocComponent(mvpHubViewModel);
    }
}
