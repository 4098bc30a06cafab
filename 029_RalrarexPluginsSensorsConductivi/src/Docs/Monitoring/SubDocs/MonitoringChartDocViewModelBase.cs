/*
 * Base class for monitoring chart documents. It passes its services to ChartDocViewModelBase and
 * acts as a group-aware member. Each IHaveDeviceAccessRestriction instance attached to it has
 * device access restricted until it is detached. Derived classes only need to add their chart
 * content.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Conductivity.Docs.Bases;
using Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions;
using Ralrarex.Visuals.ChartArea;
using MathNet.Numerics.LinearAlgebra;
using Caliburn.Micro;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.Conductivity.Docs.Monitoring.SubDocs
{
    public abstract class MonitoringChartDocViewModelBase : ChartDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        protected MonitoringChartDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
        }   

        /// <summary>
        /// Turns the restriction on for the attached instance. A null instance is ignored, so
        /// attaching nothing has no effect.
        /// </summary>
        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            if (instance is not null)
            {
                instance.RestrictDeviceAccess(true);
            }
        }

        /// <summary>
        /// Lifts the restriction that Attach set. Null is ignored here too, which keeps Attach and
        /// Detach symmetric.
        /// </summary>
        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            if (instance is not null)
            {
                instance.RestrictDeviceAccess(false);
            }
        }
    }
}
