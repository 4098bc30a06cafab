/*
 * Monitoring variant of the local user interface doc; it sets IsMonitoringDoc and restricts device
 * access on every attached instance, lifting the restriction on detach. The null-conditional calls
 * skip null instances.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.RR30.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.RR30.Docs.Monitoring.SubDocs
{
	public sealed class LocalUserInterfaceMonitoringDocViewModel : LocalUserInterfaceDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
	{
		public LocalUserInterfaceMonitoringDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
			=> IsMonitoringDoc = true;

		public void Attach(IHaveDeviceAccessRestriction instance)
			=> instance?.RestrictDeviceAccess(true);

		public void Detach(IHaveDeviceAccessRestriction instance)
			=> instance?.RestrictDeviceAccess(false);
	}
}
