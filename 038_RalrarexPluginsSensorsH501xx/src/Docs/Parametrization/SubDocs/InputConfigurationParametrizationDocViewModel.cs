/*
 * Input-configuration doc for the parametrization tab: it sets IsMonitoringDoc to false, keeps
 * sort index 3 like its monitoring counterpart, and belongs to ParametrizationTabbedDocViewModel.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.H501xx.Docs.Bases;

namespace Ralrarex.Plugins.Sensors.H501xx.Docs.Parametrization.SubDocs;

public sealed class InputConfigurationParametrizationDocViewModel : InputConfigurationDocViewModelBase
{
    #region Ctor
    public InputConfigurationParametrizationDocViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
    }
    #endregion Ctor

    #region Properties
    protected override bool IsMonitoringDoc => false;
    public override int SortingIndex => 3;
    #endregion Properties

    #region Methods
    /// <summary>
    /// Only ParametrizationTabbedDocViewModel matches; the monitoring tab is matched by
    /// InputConfigurationMonitoringDocViewModel instead.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item) => item is ParametrizationTabbedDocViewModel;
    #endregion Methods
}
