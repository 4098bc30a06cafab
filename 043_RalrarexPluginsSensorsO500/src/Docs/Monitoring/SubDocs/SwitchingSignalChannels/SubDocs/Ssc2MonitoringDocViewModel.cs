/*
 * Monitoring document for switching signal channel 2, built on Ssc2DocViewModelBase with a chart
 * area factory. It flags itself as a monitoring document and, like the channel 1 document,
 * requests device access restriction from each attached IHaveDeviceAccessRestriction group and
 * releases it on detach.
 */
using Ralrarex.Plugins.Sensors.O500.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.O500.Docs.Monitoring.SubDocs.SwitchingSignalChannels.SubDocs
{
    public sealed class Ssc2MonitoringDocViewModel : Ssc2DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        public Ssc2MonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
        {
            IsMonitoringDoc = true;
        }

        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            instance?.RestrictDeviceAccess(isRestricted: true);
        }

        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            // Passing false undoes the restriction set in Attach; a null group is skipped.
            instance?.RestrictDeviceAccess(isRestricted: false);
        }
    }
}
