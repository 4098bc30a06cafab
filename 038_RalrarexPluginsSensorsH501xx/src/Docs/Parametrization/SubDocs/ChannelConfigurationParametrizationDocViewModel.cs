/*
 * Channel-configuration doc for the parametrization tab, attached only to
 * ParametrizationTabbedDocViewModel. It reports false for IsMonitoringDoc and, unlike its
 * monitoring twin, has no IGroupAware hooks, so it does not restrict device access itself.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.H501xx.Docs.Bases;

namespace Ralrarex.Plugins.Sensors.H501xx.Docs.Parametrization.SubDocs;

public sealed class ChannelConfigurationParametrizationDocViewModel : ChannelConfigurationDocViewModelBase
{
    #region Ctor
    public ChannelConfigurationParametrizationDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }
    #endregion Ctor

    #region Properties
    protected override bool IsMonitoringDoc => false;
    /// <summary>
    /// Repeats the base value of 2.
    /// </summary>
    public override int SortingIndex => 2;

    #endregion Properties

    #region Methods
    public override bool IsAssociatedWithItem(IAssociableItem item) => item is ParametrizationTabbedDocViewModel;
    #endregion Methods
}
