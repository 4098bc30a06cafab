/*
 * Monitoring view of switch 2. It belongs only to the SSC monitoring tabbed document, and
 * restricts device access on attached group members until they are detached.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Conductivity.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using MathNet.Numerics.LinearAlgebra;
using Caliburn.Micro;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.Conductivity.Docs.Monitoring.SubDocs
{
    public class Ssc2MonitoringDocViewModel : Ssc2DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        public Ssc2MonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
        }
        
        /// <summary>
        /// Marks this instance as the monitoring variant for Ssc2DocViewModelBase.
        /// </summary>
        protected override bool IsMonitoring => true;

        /// <summary>
        /// Null instances are ignored; otherwise access is restricted until Detach passes false.
        /// </summary>
        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            if (instance is not null)
            {
                instance.RestrictDeviceAccess(true);
            }
        }

        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            if (instance is not null)
            {
                instance.RestrictDeviceAccess(false);
            }
        }
        
        /// <summary>
        /// Matches on the item type alone. No model is inspected and DisplayName is left unchanged.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is SscsMonitoringTabbedDocViewModel;
        }
    }
}
