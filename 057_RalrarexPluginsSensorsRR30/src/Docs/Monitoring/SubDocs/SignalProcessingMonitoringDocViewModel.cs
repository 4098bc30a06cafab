/*
 * Signal processing doc flagged as a monitoring doc once the base constructor has run. Each
 * attached group instance gets device access restricted, and detaching lifts it again. A null
 * instance turns either call into a no-op.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.RR30.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.RR30.Docs.Monitoring.SubDocs
{
	public sealed class SignalProcessingMonitoringDocViewModel : SignalProcessingDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
	{
		public SignalProcessingMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
			=> IsMonitoringDoc = true;

		public void Attach(IHaveDeviceAccessRestriction instance)
			=> instance?.RestrictDeviceAccess(true);

		public void Detach(IHaveDeviceAccessRestriction instance)
			=> instance?.RestrictDeviceAccess(false);
	}
}
