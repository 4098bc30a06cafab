/*
 * Monitoring variant of the SIO document, titled Input/Output and placed under the monitoring
 * tabbed document. It uses sorting index 3, the same as AnalogOutputMonitoringDocViewModel. It
 * flags itself as a monitoring document, and any attached group implementing
 * IHaveDeviceAccessRestriction has device access restricted until it is detached.
 */
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Docs.Monitoring.SubDocs; 

public sealed class SioMonitoringDocViewModel : SioDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction> {
    public SioMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) :
        base(deviceModelManager, chartAreaFactory) {
        IsMonitoringDoc = true;
        DisplayName = DocTitles.InputOutput;
    }


    /// <summary>
    /// Shares index 3 with the analog output monitoring document, so this value alone does not
    /// order the two.
    /// </summary>
    public override int SortingIndex => 3;

    /// <summary>
    /// Null instances are skipped through the null-conditional call.
    /// </summary>
    public void Attach(IHaveDeviceAccessRestriction instance) {
        instance?.RestrictDeviceAccess(true);
    }

    public void Detach(IHaveDeviceAccessRestriction instance) {
        instance?.RestrictDeviceAccess(false);
    }


    public override bool IsAssociatedWithItem(IAssociableItem item) =>
        item is MonitoringTabbedDocViewModel;
}
