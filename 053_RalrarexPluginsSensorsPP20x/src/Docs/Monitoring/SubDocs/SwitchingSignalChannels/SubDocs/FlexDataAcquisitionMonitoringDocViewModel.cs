/*
 * Offers the data acquisition doc, built on the pressure chart base, for Flex sensors inside the
 * monitoring tab. It restricts device access while a group member is attached.
 */
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Plugins.Sensors.PP20x.Parameters;
using Ralrarex.Plugins.Sensors.PP20x.Utils;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Bases;
using MonitoringTabbedDocViewModel = Ralrarex.Plugins.Sensors.PP20x.Docs.Monitoring.MonitoringTabbedDocViewModel;

// ReSharper disable once CheckNamespace
namespace Ralrarex.Plugins.Sensors.PP20x.Docs.Monitoring.SubDocs.SwitchingSignalChannels.SubDocs
{
    /// <summary>
    /// This class represents the enabling of a dynamic doc view model.
    /// It is a data matching request which offers the possibility of a living association
    /// to a <see cref="MonitoringTabbedDocViewModel"/> instance.
    /// </summary>
    public class FlexDataAcquisitionMonitoringDocViewModel
        : FlexChartDocViewModelBase,
            IDependOnItemAndModel,
            IGroupAware<IHaveDeviceAccessRestriction>
    {
        /// <summary>
        /// The title is set in the constructor, so it stays the same for every sensor this doc
        /// matches.
        /// </summary>
        public FlexDataAcquisitionMonitoringDocViewModel(
            IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory
        )
            : base(deviceModelManager, chartAreaFactory) => DisplayName = DocTitles.DataAcquisition;

        /// <summary>
        /// Sorts first among its sibling docs. It shares index 0 with the non-Flex data acquisition
        /// doc, which never matches the same sensor.
        /// </summary>
        public override int SortingIndex => 0;


        /// <summary>
        /// Exactly the reverse of the non-Flex data acquisition doc, which rejects Flex sensors, so
        /// for a given item and model at most one of the two matches.
        /// </summary>
        public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
        {
            if (!(itemModel is IFlexSensor))
                return false;
            return item is MonitoringTabbedDocViewModel;
        }

        /// <summary>
        /// Passing true blocks device access for the attached instance; a null instance is ignored.
        /// </summary>
        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            instance?.RestrictDeviceAccess(true);
        }

        /// <summary>
        /// Lifts the restriction set in Attach by passing false.
        /// </summary>
        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            instance?.RestrictDeviceAccess(false);
        }
    }
}
