/*
 * Read-only monitoring document, sorted first, that restricts device access for an attached group
 * member and lifts the restriction again when that member is detached.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.OGxxx.Docs
{
    public class MonitoringDocViewModel : DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        public override int SortingIndex => 0;

        public MonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
            DisplayName = DocTitles.Monitoring;
        }

        /// <summary>
        /// A null instance is ignored; otherwise device access stays restricted until Detach is
        /// called.
        /// </summary>
        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            instance?.RestrictDeviceAccess(true);
        }

        /// <summary>
        /// Reverses Attach by lifting the restriction; a null instance is ignored.
        /// </summary>
        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            instance?.RestrictDeviceAccess(false);
        }

        protected override bool IsDocumentReadOnly()
        {
            return true;
        }
    }
}
