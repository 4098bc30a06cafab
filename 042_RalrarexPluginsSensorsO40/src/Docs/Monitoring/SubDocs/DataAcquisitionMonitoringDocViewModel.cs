namespace Ralrarex.Plugins.Sensors.O40.Docs.Monitoring.SubDocs
{
    using Ralrarex.Common.Interfaces;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Plugins.Sensors.O40.Docs.Bases;
    using Ralrarex.Visuals.ChartArea;
    using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

    /// <summary>
    /// Concrete <see cref="DataAcquisitionDocViewModelBase"/> implementation. It is used at the monitoring mode.
    /// </summary>
    /// <seealso cref="DataAcquisitionDocViewModelBase" />
    public sealed class DataAcquisitionMonitoringDocViewModel : DataAcquisitionDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataAcquisitionMonitoringDocViewModel"/> class.
        /// </summary>
        /// <param name="deviceModelManager">The device model manager.</param>
        /// <param name="chartAreaFactory">The chart area factory.</param>
        public DataAcquisitionMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
            // Setting this flag in the constructor takes effect before components are built, so
            // base class code that reads it, such as the quality slider, makes its parts
            // read-only.
            IsMonitoringDoc = true;
        }

        /// <inheritdoc />
        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            // While the groups are attached, device access stays restricted so the groups cannot
            // change the device during monitoring. A null instance is ignored.
            instance?.RestrictDeviceAccess(true);
        }

        /// <inheritdoc />
        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            // Detach lifts the restriction that Attach set, so the two calls must stay paired.
            instance?.RestrictDeviceAccess(false);
        }
    }
}
