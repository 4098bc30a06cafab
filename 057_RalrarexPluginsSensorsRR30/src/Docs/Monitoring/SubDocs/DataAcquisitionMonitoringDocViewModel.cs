/*
 * Monitoring variant of the data acquisition doc: the constructor sets IsMonitoringDoc, and as a
 * group member it turns device access restriction on for each attached instance and off on detach,
 * skipping null instances.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.RR30.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.RR30.Docs.Monitoring.SubDocs
{
	public sealed class DataAcquisitionMonitoringDocViewModel : DataAcquisitionDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
	{
		/// <summary>
		/// The flag is set after the base constructor has run.
		/// </summary>
		public DataAcquisitionMonitoringDocViewModel(IDeviceModelManager deviceModelManager,IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
			=> IsMonitoringDoc = true;

		public void Attach(IHaveDeviceAccessRestriction instance)
			=> instance?.RestrictDeviceAccess(true);

		public void Detach(IHaveDeviceAccessRestriction instance)
			=> instance?.RestrictDeviceAccess(false);
	}
}
