using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Bases;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Monitoring.SubDocs;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Monitoring.SubDocs.SwitchingSignalChannels;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

// ReSharper disable once CheckNamespace
namespace Ralrarex.Plugins.Sensors.PP20x.Docs.Monitoring.SubDocs
{
    /// <summary>
    /// This class represents the enabling of a dynamic doc view model.
    /// It is a data matching request which offers the possibility of a living association
    /// to a <see cref="MonitoringTabbedDocViewModel"/> instance.
    /// </summary>
    public class DataAcquisitionMonitoringDocViewModel
        : ProcessValueChartDocViewModelBase,
            IDependOnItemAndModel,
            IGroupAware<IHaveDeviceAccessRestriction>
    {
        public DataAcquisitionMonitoringDocViewModel(
            IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory
        )
            : base(deviceModelManager, chartAreaFactory) => DisplayName = DocTitles.DataAcquisition;

        public override int SortingIndex => 0;


        /// <summary>
        /// Flex sensors are excluded here. The flex data acquisition doc covers them, so a
        /// monitoring tab never gets two data acquisition pages for one sensor.
        /// </summary>
        public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
        {
            if (itemModel is IFlexSensor)
                return false;
            return item is MonitoringTabbedDocViewModel;
        }

        /// <summary>
        /// Device access stays blocked on the group for as long as this doc is attached. A null
        /// group is ignored.
        /// </summary>
        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            // Block further access
            instance?.RestrictDeviceAccess(true);
        }

        /// <summary>
        /// Lifts the block set in Attach. A null group is ignored.
        /// </summary>
        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            // Enable further access
            instance?.RestrictDeviceAccess(false);
        }
    }
}
