/*
 * Monitoring variant of the SSC 1 document. It reuses the SSC 1 base and sets IsMonitoring.
 * Attached groups that support access restriction are locked while attached, so values are shown
 * but can't be changed here.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Pxxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.Pxxx.Docs.Monitoring.SubDocs.SSC.SubDocs
{
    public class Ssc1MonitoringDocViewModel : Ssc1DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        public Ssc1MonitoringDocViewModel(IDeviceModelManager deviceModelManager, 
                                          IChartAreaFactory chartAreaFactory, 
                                          IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
        {
            IsMonitoring = true;
        }

        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            // A null instance is skipped. Detach passes false to lift the restriction.
            instance?.RestrictDeviceAccess(true);
        }

        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            instance?.RestrictDeviceAccess(false);
        }
    }
}
