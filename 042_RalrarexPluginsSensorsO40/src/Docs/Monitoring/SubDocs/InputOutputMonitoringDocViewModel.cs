using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.O40.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.O40.Docs.Monitoring.SubDocs
{
    /// <summary>
    /// Concrete <see cref="InputOutputDocViewModelBase" /> implementation. It is used at the monitoring mode.
    /// </summary>
    /// <seealso cref="InputOutputDocViewModelBase" />
    public sealed class InputOutputMonitoringDocViewModel : InputOutputDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InputOutputMonitoringDocViewModel"/> class.
        /// </summary>
        /// <param name="deviceModelManager">The device model manager.</param>
        /// <param name="chartAreaFactory">The chart area factory.</param>
        public InputOutputMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
            // The flag is set in the constructor, before the base class builds its charts, so they
            // are created in their read-only monitoring form.
            IsMonitoringDoc = true;
        }

        /// <inheritdoc />
        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            // Restricts device access for the attached group while this monitoring doc is in use.
            // A null instance is ignored.
            instance?.RestrictDeviceAccess(true);
        }

        /// <inheritdoc />
        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            // Undoes the restriction set in Attach, so access is restricted only while the group
            // is attached.
            instance?.RestrictDeviceAccess(false);
        }
    }
}
