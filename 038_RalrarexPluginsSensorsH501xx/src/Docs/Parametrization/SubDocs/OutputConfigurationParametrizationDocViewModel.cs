/*
 * Output-configuration doc for the parametrization tab with sort index 4. Its base type makes it a
 * target of the short-circuit recovery group, and it reports false for IsMonitoringDoc.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.H501xx.Docs.Bases;

namespace Ralrarex.Plugins.Sensors.H501xx.Docs.Parametrization.SubDocs;

public sealed class OutputConfigurationParametrizationDocViewModel : OutputConfigurationDocViewModelBase
{
    #region Ctor
    public OutputConfigurationParametrizationDocViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
    }
    #endregion Ctor

    #region Properties
    protected override bool IsMonitoringDoc => false;
    public override int SortingIndex => 4;
    #endregion Properties

    #region Methods
    /// <summary>
    /// Matches only ParametrizationTabbedDocViewModel; every other item returns false.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item) => item is ParametrizationTabbedDocViewModel;
    #endregion Methods
}
