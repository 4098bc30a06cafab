/*
 * Builds the channel-2 switching-signal monitoring document on the shared channel-2 base and sets
 * the monitoring flag to true. When it is attached to an access-restrictable instance, it asks
 * that instance to restrict device access. When it is detached, it lifts the restriction again.
 */
using Ralrarex.Common;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OE40.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.OE40.Docs.Monitoring.SubDocs.SwitchingSignalChannels.SubDocs
{
    public sealed class Ssc2MonitoringDocViewModel : Ssc2DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        public Ssc2MonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
        {
            // The flag holds from construction onward.
            IsMonitoringDoc = true;
        }
        /// <summary>
        /// A null instance is skipped by the null-conditional operator.
        /// </summary>
        public void Attach(IHaveDeviceAccessRestriction instance) => instance?.RestrictDeviceAccess(true);
        /// <summary>
        /// False undoes the restriction that Attach set.
        /// </summary>
        public void Detach(IHaveDeviceAccessRestriction instance) => instance?.RestrictDeviceAccess(false);
    }
}
