/*
 * Provides the Output 2 monitoring document, placed only under the Input/Output tab, which itself
 * appears only for devices with a second digital output. Its sorting index of 5 sits next to
 * Output 1's 4.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.RR30.Docs.Bases.InputOutput;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.RR30.Docs.Monitoring.SubDocs.InputOutput.SubDocs;

public sealed class InputOutput2MonitoringDocViewModel : InputOutput2DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
{
    public InputOutput2MonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
	    IsMonitoringDoc = true;
    }

    public override int SortingIndex => 5;
    
    public void Attach(IHaveDeviceAccessRestriction instance)
    {
        instance?.RestrictDeviceAccess(true);
    }

    public void Detach(IHaveDeviceAccessRestriction instance)
    {
        instance?.RestrictDeviceAccess(false);
    }
    
    /// <summary>
    /// Unlike Output 1, placement here ignores the item model and leaves the device check to the
    /// parent tab.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
	    return item is InputOutputMonitoringTabbedDocViewModel;
    }
}
