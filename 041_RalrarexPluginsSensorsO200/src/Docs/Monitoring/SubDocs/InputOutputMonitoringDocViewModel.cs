/*
 * Monitoring variant of the input/output doc, which sets device access restriction on a group
 * member when attached to it and clears it when detached.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.O200.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Monitoring.SubDocs
{
    public sealed class InputOutputMonitoringDocViewModel : InputOutputDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>, IGroupAware
    {
        public InputOutputMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
        {
            // Makes IsAssociatedWithItem pair this doc with the monitoring tabbed doc.
            IsMonitoringDoc = true;
        }

        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            // Null instances are ignored; Detach clears the restriction by passing false.
            instance?.RestrictDeviceAccess(true);
        }

        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            instance?.RestrictDeviceAccess(false);
        }

    }
}
