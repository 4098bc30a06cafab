/*
 * Monitoring variant of the data acquisition document. It reuses the shared base, which takes the
 * device model manager and a chart area factory, and marks itself as a monitoring document.
 * Through IGroupAware it switches device access restriction on for a group when that group is
 * attached and off when it is detached.
 */
using Caliburn.Micro;
using Ralrarex.Common.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using System.Timers;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Plugins.Sensors.O200.Docs.Bases;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Monitoring.SubDocs
{
    public sealed class DataAcquisitionMonitoringDocViewModel : DataAcquisitionDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        #region Construction

        public DataAcquisitionMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
        {
            // The parametrization side has no data acquisition subclass here, so this flag is the
            // only difference from the base.
            IsMonitoringDoc = true;
        }
        #endregion
        
        #region IGroupAware

        /// <summary>
        /// The null-conditional call skips a null instance instead of throwing. Detach passes
        /// false, so paired attach and detach calls leave access unrestricted.
        /// </summary>
        public void Attach(IHaveDeviceAccessRestriction instance) => instance?.RestrictDeviceAccess(true);

        public void Detach(IHaveDeviceAccessRestriction instance) => instance?.RestrictDeviceAccess(false);

        #endregion
    }
}
