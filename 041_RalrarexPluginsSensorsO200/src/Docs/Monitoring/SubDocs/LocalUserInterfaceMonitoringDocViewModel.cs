/*
 * Monitoring variant of the local user interface document. It sets IsMonitoringDoc and restricts
 * device access on each attached group that supports it, lifting the restriction on detach. Its
 * parametrization counterpart does neither.
 */
using Caliburn.Micro;
using Ralrarex.Common.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using System.Timers;
using Ralrarex.Plugins.Sensors.O200.Docs.Bases;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Monitoring.SubDocs
{
    public sealed class LocalUserInterfaceMonitoringDocViewModel : LocalUserInterfaceDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        public LocalUserInterfaceMonitoringDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            IsMonitoringDoc = true;
        }
        #region IGroupAware

        /// <summary>
        /// A null instance is ignored. Attach passes true and Detach passes false.
        /// </summary>
        public void Attach(IHaveDeviceAccessRestriction instance) => instance?.RestrictDeviceAccess(true);

        public void Detach(IHaveDeviceAccessRestriction instance) => instance?.RestrictDeviceAccess(false);

        #endregion
    }
}
