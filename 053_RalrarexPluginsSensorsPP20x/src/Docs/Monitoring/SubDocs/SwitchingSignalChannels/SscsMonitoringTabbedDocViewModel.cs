/*
 * Provides the tab that groups the switching signal channel docs under the monitoring doc. It is
 * offered only for IO-Link sensors whose device model reports a second channel.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Monitoring.SubDocs.SwitchingSignalChannels.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Docs;

// ReSharper disable once CheckNamespace
namespace Ralrarex.Plugins.Sensors.PP20x.Docs.Monitoring.SubDocs.SwitchingSignalChannels
{
    public sealed class SscsMonitoringTabbedDocViewModel
        : TabbedDeviceDocViewModelBase<PP20xDeviceModelBase>,
            IDependOnItemAndModel
    {
        public SscsMonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager) => base.DisplayName = DocTitles.SwitchingSignalChannels;

        /// <summary>
        /// Places this tab after the data acquisition docs, which use index 0.
        /// </summary>
        public override int SortingIndex => 1;


        public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
        {
            // A sensor with no device model gives null, which fails the == true test, so the tab
            // is not offered.
            if (
                // This doc only applies for the monitoring doc...
                item is MonitoringTabbedDocViewModel
                && itemModel is IIoLinkSensor ioLinkSensor
                && GetDeviceModelFor(ioLinkSensor)?.HasSwitchingSignalChannel2() == true
            )
                return true;

            return false;
        }
    }
}
