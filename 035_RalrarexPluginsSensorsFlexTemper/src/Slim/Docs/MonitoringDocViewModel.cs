namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.Docs
{
    using Ralrarex.Common.Interfaces;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Visuals.ChartArea;
    using Ralrarex.Visuals.SensorPlugin.Docs;
    using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

    /// <summary>
    /// Represents a model for monitoring documents.
    /// </summary>
    public class MonitoringDocViewModel : DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MonitoringDocViewModel"/> class.
        /// </summary>
        /// <param name="deviceModelManager">The device model manager.</param>
        public MonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
        }

        /// <inheritdoc/>
        public override string DisplayName => DocTitles.Monitoring;

        /// <inheritdoc/>
        public override int SortingIndex => 0;
        
        /// <inheritdoc/>
        public void Attach(IHaveDeviceAccessRestriction instance) => instance?.RestrictDeviceAccess(true);

        /// <inheritdoc/>
        public void Detach(IHaveDeviceAccessRestriction instance) => instance?.RestrictDeviceAccess(false);
    }
}
