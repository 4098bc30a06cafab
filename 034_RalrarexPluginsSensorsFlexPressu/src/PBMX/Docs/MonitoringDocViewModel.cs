/*
 * Monitoring document view model that passes its device model manager and chart area factory to
 * the shared document base and reports sorting index 0. While an object that supports device
 * access restriction is attached, its device access is restricted, and detaching it lifts the
 * restriction.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Docs
{
    public class MonitoringDocViewModel : DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        public MonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
        }

        public override string DisplayName => DocTitles.Monitoring;

        public override int SortingIndex => 0;

        /// <summary>
        /// A null instance is ignored here and in Detach, so neither call throws for it.
        /// </summary>
        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            if (instance != null)
            {
                instance.RestrictDeviceAccess(true);
            }
        }

        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            if (instance != null)
            {
                instance.RestrictDeviceAccess(false);
            }
        }
    }
}
