/*
 * Base for monitoring chart documents: it reports itself as a monitoring document to the chart
 * base, holds a settable subtitle, and, as a group participant, switches device access restriction
 * on for each attached member and off again on detach.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Plugins.Sensors.AxMvp.Docs.Monitoring.SubDocs.MeasurementChannels;

namespace Ralrarex.Plugins.Sensors.AxMvp.Docs.Bases
{
    public abstract class MonitoringDocViewModelBase : ChartDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>, IHaveSubTitle
    {
        protected MonitoringDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
        }

        protected override bool IsMonitoringDoc => true;

        public string SubTitle { get; set; }

        /// <summary>
        /// A null member is skipped; otherwise restriction is turned on, and Detach below reverses
        /// it by passing false.
        /// </summary>
        public void Attach(IHaveDeviceAccessRestriction? instance)
        {
            if (instance != null)
            {
                instance.RestrictDeviceAccess(true);
            }
        }

        public void Detach(IHaveDeviceAccessRestriction? instance)
        {
            if (instance != null)
            {
                instance.RestrictDeviceAccess(false);
            }
        }

        /// <summary>
        /// Pure type check, so a null item or any other item type gives false.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is ChannelMonitoringTabbedDocViewModel;
        }
    }
}
