using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Monitoring.SubDocs.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.PP20x.Utils;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.PP20x.Docs.Monitoring.SubDocs.SwitchingSignalChannels.SubDocs
{
    /// <summary>
    /// This class represents the enabling of a dynamic doc view model.
    /// It is a data matching request which offers the possibility of a living association
    /// to a <see cref="Monitoring.MonitoringTabbedDocViewModel"/> instance.
    /// </summary>
    public sealed class Ssc1MonitoringDocViewModel
        : Ssc1DocViewModelBase,
            IDependOnItemAndModel,
            IGroupAware<IHaveDeviceAccessRestriction>
    {
        public Ssc1MonitoringDocViewModel(
            IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory
        )
            : base(deviceModelManager, chartAreaFactory) =>
            // This will enable the controls for this view model
            IsMonitoringDoc = true;

        /// <summary>
        /// Matches in two places, each with its own title. It sits directly under the monitoring
        /// tab as the only channel when there is no second channel. Otherwise it sits inside the
        /// channels tab next to the second channel.
        /// </summary>
        public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
        {
            if (
                // This doc only applies for the monitoring doc with a sensor without ssc2.
                item is MonitoringTabbedDocViewModel
                && itemModel is IIoLinkSensor ioLinkSensor
            )
            {
                // Comparing with false keeps a missing device model from matching, because null ==
                // false is false.
                if (GetDeviceModelFor(ioLinkSensor)?.HasSwitchingSignalChannel2() == false)
                {
                    DisplayName = DocTitles.SwitchingSignalChannel1;
                    return true;
                }

                return false;
            }

            // No sensor check is made here, because the channels tab itself appears only when a
            // second channel exists.
            if (item is SscsMonitoringTabbedDocViewModel)
            {
                DisplayName = DocTitles.Ssc1;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Blocks device access on the group while this channel page is attached. A null group is
        /// ignored.
        /// </summary>
        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            // Block further access
            instance?.RestrictDeviceAccess(true);
        }

        /// <summary>
        /// Releases the block set in Attach. A null group is ignored.
        /// </summary>
        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            // Enable further access
            instance?.RestrictDeviceAccess(false);
        }
    }
}
