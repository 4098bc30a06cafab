/*
 * Read-only monitoring document whose set-point sliders cannot be edited, sorted first with index
 * 0. While attached to a group member, it restricts that member's device access and lifts the
 * restriction again on detach.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.PTxx.Docs
{
    public class MonitoringDocViewModel : DocViewModelBase,
        IGroupAware<IHaveDeviceAccessRestriction>
    {
        public MonitoringDocViewModel(
            IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory) => DisplayName = DocTitles.Monitoring;

        public override int SortingIndex => 0;

        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            // A null instance is ignored, here and in Detach.
            instance?.RestrictDeviceAccess(true);
        }

        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            instance?.RestrictDeviceAccess(false);
        }

        protected override bool IsDocumentReadOnly() => true;
    }
}
