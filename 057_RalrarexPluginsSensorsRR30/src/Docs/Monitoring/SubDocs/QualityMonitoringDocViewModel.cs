/*
 * Quality doc marked as a monitoring doc in its constructor. Attaching an instance calls
 * RestrictDeviceAccess(true) and detaching calls it with false, with null instances ignored. The
 * chart area factory is passed straight to the base.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.RR30.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.RR30.Docs.Monitoring.SubDocs
{
	public sealed class QualityMonitoringDocViewModel : QualityDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
	{
		public QualityMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
			=> IsMonitoringDoc = true;

		public void Attach(IHaveDeviceAccessRestriction instance)
			=> instance?.RestrictDeviceAccess(true);

		public void Detach(IHaveDeviceAccessRestriction instance)
			=> instance?.RestrictDeviceAccess(false);
	}
}
