/*
 * Chart doc for data acquisition inside the monitoring tab. It reports itself as monitoring. As a
 * group-aware doc, it switches device-access restriction on when a group is attached and off when
 * that group is detached.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.PLPxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.PLPxx.Pages;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.PLPxx.Docs.Monitoring.SubDocs
{
    public class DataAcquisitionMonitoringDocViewModel : ChartDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
{
        public DataAcquisitionMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
            DisplayName = DocTitles.DataAcquisition;
        }

        public override int SortingIndex => 0;

        /// <summary>
        /// Set to true here, while the parametrization data acquisition doc keeps the base value.
        /// </summary>
        protected override bool IsMonitoring => true;

        /// <summary>
        /// The null-conditional call skips a null instance, so attaching nothing changes no
        /// restriction.
        /// </summary>
        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            instance?.RestrictDeviceAccess(true);
        }

        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            instance?.RestrictDeviceAccess(false);
        }

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is MonitoringTabbedDocViewModel;
        }
    }
}
