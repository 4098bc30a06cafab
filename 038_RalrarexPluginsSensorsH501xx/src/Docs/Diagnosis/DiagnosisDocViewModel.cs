/*
 * Diagnosis doc for an H501xx device page, filled with a single detailed device status component;
 * the general diagnosis group attaches itself to this doc type.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.DetailedDeviceStatus;

namespace Ralrarex.Plugins.Sensors.H501xx.Docs.Diagnosis;

public class DiagnosisDocViewModel : DeviceDocBaseViewModel<H501xxDeviceModelBase>
{
    #region Ctor
    public DiagnosisDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }
    #endregion Ctor

    #region Properties
    public override int SortingIndex => 3;
    public override string DisplayName => DocTitles.Diagnosis;
    #endregion Properties

    #region Methods
    /// <summary>
    /// Matches only a DevicePage; any other item type returns false.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item) => item is Pages.DevicePage;

    protected override void InitializeDeviceDocComponents()
    {
        // The status view model is bound to the IDetailedDeviceStateParameter looked up on the
        // device model.
        AddDeviceDocComponent(new DetailedDeviceStatusViewModel(DeviceModel.GetParameter<IDetailedDeviceStateParameter>()));
    }
    #endregion Methods
}
