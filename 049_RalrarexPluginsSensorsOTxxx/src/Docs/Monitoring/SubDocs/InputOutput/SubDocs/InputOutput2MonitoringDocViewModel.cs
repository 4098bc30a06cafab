/*
 * Monitoring variant of the second input/output document. It marks itself as a monitoring
 * document. While it is attached to a group member that supports device access restriction, it
 * switches that restriction on, and it lifts the restriction again on detach.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases.InputOutput;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Monitoring.SubDocs.InputOutput.SubDocs
{
    public sealed class InputOutput2MonitoringDocViewModel : InputOutput2DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        public InputOutput2MonitoringDocViewModel(Common.SensorPlugin.DeviceLayer.DeviceModel.IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
        {
            IsMonitoringDoc = true;
        }
        /// <summary>
        /// Null instances are ignored here and in Detach.
        /// </summary>
        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            if (instance != null)
                instance.RestrictDeviceAccess(true);
        }
        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            if (instance != null)
                instance.RestrictDeviceAccess(false);
        }

        /// <summary>
        /// Only items of the input/output monitoring tabbed document type count as associated; any
        /// other item, including null, yields false.
        /// </summary>
        public override bool IsAssociatedWithItem(Common.PluginInterfaces.IAssociableItem item)
        {
            return item is InputOutputMonitoringTabbedDocViewModel;
        }
    }
}
