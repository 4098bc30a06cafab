namespace Ralrarex.Plugins.Sensors.O40.Docs.Monitoring.SubDocs
{
    using Ralrarex.Common.Interfaces;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Plugins.Sensors.O40.Docs.Bases;
    using Ralrarex.Visuals.ChartArea;
    using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

    /// <summary>
    /// Concrete <see cref="SscDocViewModelBase"/> implementation. It is used at the monitoring mode.
    /// </summary>
    /// <seealso cref="SscDocViewModelBase" />
    public sealed class SscMonitoringDocViewModel : SscDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SscMonitoringDocViewModel"/> class.
        /// </summary>
        /// <param name="deviceModelManager">The device model manager.</param>
        /// <param name="chartAreaFactory">The chart area factory.</param>
        public SscMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
            // The flag is set in the constructor so the charts built by the base class use the
            // monitoring, read-only variant.
            IsMonitoringDoc = true;
        }

        /// <inheritdoc />
        public override int SortingIndex => 2;

        /// <inheritdoc />
        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            // Restricts device access for the attached group during monitoring. A null instance is
            // ignored.
            instance?.RestrictDeviceAccess(true);
        }

        /// <inheritdoc />
        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            // Removes the restriction set in Attach, so the two calls must stay paired.
            instance?.RestrictDeviceAccess(false);
        }
    }
}
