/*
 * Defines the monitoring document for the device page: it is shown under the monitoring title,
 * sorts first, and while a group member that supports access restriction is attached it turns that
 * restriction on, turning it off again on detach.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Docs
{
    /// <summary>
    /// This class contains monitoring specific information
    /// </summary>
    public class MonitoringDocViewModel : DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        #region Constructors

        public MonitoringDocViewModel(
            IDeviceModelManager deviceModelManager, 
            IChartAreaFactory chartAreaFactory
            ) : base(deviceModelManager, chartAreaFactory)
        {
        }

        #endregion

        #region IDock inherited properties

        public override string DisplayName => DocTitles.Monitoring;

        /// <summary>
        /// Index 0 places this doc before the parametrization doc, which uses 1.
        /// </summary>
        public override int SortingIndex => 0;

        #endregion

        #region IGroupAware members

        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            // Enables the restriction; a null instance is skipped without error.
            instance?.RestrictDeviceAccess(true);
        }

        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            // Reverses Attach by lifting the restriction; null is skipped here too.
            instance?.RestrictDeviceAccess(false);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Only a DevicePage item counts; any other item, including null, gives false.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item) =>
            item is Pages.DevicePage;

        #endregion
    }
}
