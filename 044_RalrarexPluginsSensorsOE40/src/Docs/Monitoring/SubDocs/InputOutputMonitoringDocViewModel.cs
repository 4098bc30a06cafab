/*
 * Builds the monitoring variant of the input/output document on the shared base and sets the
 * monitoring flag to true. While an IHaveDeviceAccessRestriction instance is attached, it is told
 * to restrict device access. Detaching tells it to stop restricting.
 */
using Ralrarex.Common;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OE40.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.OE40.Docs.Monitoring.SubDocs
{
    public sealed class InputOutputMonitoringDocViewModel : InputOutputDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        public InputOutputMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
        {
            // Setting the flag here makes it true for the whole life of the document.
            IsMonitoringDoc = true;
        }
        /// <summary>
        /// The null-conditional call turns a null instance into a no-op.
        /// </summary>
        public void Attach(IHaveDeviceAccessRestriction instance) => instance?.RestrictDeviceAccess(true);
        /// <summary>
        /// Passes false to undo the restriction set by Attach.
        /// </summary>
        public void Detach(IHaveDeviceAccessRestriction instance) => instance?.RestrictDeviceAccess(false);
    }
}
