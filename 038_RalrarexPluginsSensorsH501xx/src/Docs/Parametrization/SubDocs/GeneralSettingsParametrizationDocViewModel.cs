/*
 * General-settings doc for the parametrization tab with sort index 0, associated with
 * ParametrizationTabbedDocViewModel. It is the non-monitoring counterpart of
 * GeneralSettingsMonitoringDocViewModel and has no device access restriction hooks.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.H501xx.Docs.Bases;

namespace Ralrarex.Plugins.Sensors.H501xx.Docs.Parametrization.SubDocs;

public sealed class GeneralSettingsParametrizationDocViewModel : GeneralSettingsDocViewModelBase
{
    #region Ctor
    public GeneralSettingsParametrizationDocViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
    }
    #endregion Ctor

    #region Properties
    protected override bool IsMonitoringDoc => false;
    public override int SortingIndex => 0;
    #endregion Properties

    #region Methods
    /// <summary>
    /// Any item other than the parametrization tab returns false.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item) => item is ParametrizationTabbedDocViewModel;
    #endregion Methods
}
