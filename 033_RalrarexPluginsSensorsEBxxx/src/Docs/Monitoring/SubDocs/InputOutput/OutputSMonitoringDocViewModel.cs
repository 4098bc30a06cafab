/*
 * Monitoring variant of the OutputS doc. It sets the base's monitoring flag, restricts device
 * access of group members while attached, and is placed only under the input/output monitoring
 * tab.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Monitoring.SubDocs.InputOutput;

public sealed class OutputSMonitoringDocViewModel : OutputSDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
{
    public OutputSMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
    {
        // Protected base field, set in the constructor before the doc is used.
        _isMonitoringDoc = true;
    }

    public void Attach(IHaveDeviceAccessRestriction instance)
    {
        // Null group members are skipped; Detach lifts what this sets.
        if (instance != null)
        {
            instance.RestrictDeviceAccess(true);
        }
    }

    public void Detach(IHaveDeviceAccessRestriction instance)
    {
        if (instance != null)
        {
            instance.RestrictDeviceAccess(false);
        }
    }
    
    /// <summary>
    /// Adds a parent-tab check in front of the base's item-and-model test; because &amp;&amp;
    /// short-circuits, the base test runs only when the parent matches.
    /// </summary>
    public override bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel) => 
        item is OutputABMonitoringTabbedDocViewModel && base.IsAssociatedWithItemAndModel(item, itemModel);
}
