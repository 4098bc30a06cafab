/*
 * Monitoring doc for switching signal channel 4, marked by IsMonitoringDoc after base
 * construction. Attaching an instance restricts its device access and detaching lifts the
 * restriction. Both calls do nothing when the instance is null.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.RR30.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.RR30.Docs.Monitoring.SubDocs.SwitchingSignalChannels.SubDocs
{
	public sealed class Ssc4MonitoringDocViewModel : Ssc4DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
	{
		public Ssc4MonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
			=> IsMonitoringDoc = true;

		public void Attach(IHaveDeviceAccessRestriction instance)
			=> instance?.RestrictDeviceAccess(true);

		public void Detach(IHaveDeviceAccessRestriction instance)
			=> instance?.RestrictDeviceAccess(false);
	}
}
