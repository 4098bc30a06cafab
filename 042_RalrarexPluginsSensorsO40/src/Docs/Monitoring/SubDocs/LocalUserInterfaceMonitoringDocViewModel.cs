using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.O40.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.O40.Docs.Monitoring.SubDocs
{
    /// <summary>
    /// Concrete <see cref="LocalUserInterfaceDocViewModelBase"/> implementation. It is used at the monitoring mode.
    /// </summary>
    /// <seealso cref="LocalUserInterfaceDocViewModelBase" />
    public sealed class LocalUserInterfaceMonitoringDocViewModel : LocalUserInterfaceDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LocalUserInterfaceMonitoringDocViewModel"/> class.
        /// </summary>
        /// <param name="deviceModelManager">The device model manager.</param>
        public LocalUserInterfaceMonitoringDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
            // The flag is set in the constructor so the base class sees the monitoring mode when
            // it initializes its components.
            IsMonitoringDoc = true;
        }

        /// <inheritdoc />
        public void Attach(IHaveDeviceAccessRestriction instance)
        {
            // Restricts device access for the attached group while this doc is shown, and a null
            // instance is ignored.
            instance?.RestrictDeviceAccess(true);
        }

        /// <inheritdoc />
        public void Detach(IHaveDeviceAccessRestriction instance)
        {
            // Lifts the restriction set in Attach, so the two calls must stay paired.
            instance?.RestrictDeviceAccess(false);
        }
    }
}
