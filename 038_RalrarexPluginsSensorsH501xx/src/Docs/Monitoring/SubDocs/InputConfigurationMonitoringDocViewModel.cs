/*
 * Input-configuration view for the monitoring tab with sort index 3. It is associated with
 * MonitoringTabbedDocViewModel and restricts device access on each non-null group attached through
 * IGroupAware, undoing that on detach.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.H501xx.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.H501xx.Docs.Monitoring.SubDocs;
public sealed class InputConfigurationMonitoringDocViewModel : InputConfigurationDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>, IMonitoringDoc
{
    #region Ctor
    public InputConfigurationMonitoringDocViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
    }
    #endregion Ctor

    #region Properties
    /// <summary>
    /// Set to true here, whereas InputConfigurationParametrizationDocViewModel returns false.
    /// </summary>
    protected override bool IsMonitoringDoc => true;
    public override int SortingIndex => 3;
    #endregion Properties

    #region Methods
    /// <summary>
    /// Restricts device access for a non-null group; null is ignored.
    /// </summary>
    public void Attach(IHaveDeviceAccessRestriction instance)
    {
        if (instance is not null)
        {
            instance.RestrictDeviceAccess(true);
        }
    }

    /// <summary>
    /// Lifts the restriction by passing false, again ignoring null.
    /// </summary>
    public void Detach(IHaveDeviceAccessRestriction instance)
    {
        if (instance is not null)
        {
            instance.RestrictDeviceAccess(false);
        }
    }
    public override bool IsAssociatedWithItem(IAssociableItem item) => item is MonitoringTabbedDocViewModel;
    #endregion Methods
}
