/*
 * Input/output chart doc inside the monitoring tab, built like the data acquisition monitoring
 * doc. It reports itself as monitoring and toggles device-access restriction on whatever group is
 * attached or detached.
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

namespace Ralrarex.Plugins.Sensors.PLPxx.Docs.Monitoring.SubDocs
{
    public class InputOutputMonitoringDocViewModel : ChartDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
{
        public InputOutputMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
            DisplayName = DocTitles.InputOutput;
        }

        /// <summary>
        /// Set to 20, above the 0 used by the data acquisition doc that shares this monitoring tab.
        /// </summary>
        public override int SortingIndex => 20;

        protected override bool IsMonitoring => true;

        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            instance?.RestrictDeviceAccess(true);
        }

        /// <summary>
        /// Detach reverses Attach by passing false, and a null instance is ignored.
        /// </summary>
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
