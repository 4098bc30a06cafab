namespace Ralrarex.Plugins.Sensors.O40.Docs.Monitoring
{
    using Ralrarex.Common.PluginInterfaces;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Visuals.SensorPlugin.Docs;
    using O40.Pages;

    /// <summary>
    /// Tabbed doc for monitoring.
    /// </summary>
    public class MonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<O40DeviceModelBase>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MonitoringTabbedDocViewModel"/> class.
        /// </summary>
        /// <param name="deviceModelManager">Manager for internal device state.</param>
        public MonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
            // The monitoring sub docs place themselves under this doc. A sorting index of 0 makes
            // monitoring the first doc on a device page.
            DisplayName = DocTitles.Monitoring;
        }

        /// <inheritdoc />
        public override int SortingIndex => 0;

        /// <inheritdoc />
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is DevicePage;
        }
    }
}
