using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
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
    /// to a <see cref="MonitoringTabbedDocViewModel"/> instance.
    /// </summary>
    public sealed class Ssc2MonitoringDocViewModel
        : Ssc2DocViewModelBase,
            IGroupAware<IHaveDeviceAccessRestriction>,
            IDependOnItemAndModel
    {
        public Ssc2MonitoringDocViewModel(
            IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory
        )
            : base(deviceModelManager, chartAreaFactory) =>
            // This will enable the controls for this view model
            IsMonitoringDoc = true;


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

        /// <summary>
        /// Shown only inside the channels tab, and only when the device model reports a second
        /// channel. A missing device model gives null and does not match.
        /// </summary>
        public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
        {
            if (
                // This doc only applies for the monitoring doc with an ssc2 sensor.
                item is SscsMonitoringTabbedDocViewModel
                && itemModel is IIoLinkSensor ioLinkSensor
                && GetDeviceModelFor(ioLinkSensor)?.HasSwitchingSignalChannel2() == true
            )
                return true;

            return false;
        }
    }
}
