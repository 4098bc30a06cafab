using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.O40.Docs.Bases;

namespace Ralrarex.Plugins.Sensors.O40.Docs.Parametrization.SubDocs
{
    /// <summary>
    /// Concrete <see cref="LocalUserInterfaceDocViewModelBase"/> implementation. It is used in the parametrization mode.
    /// </summary>
    /// <seealso cref="LocalUserInterfaceDocViewModelBase" />
    public sealed class LocalUserInterfaceParametrizationDocViewModel : LocalUserInterfaceDocViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LocalUserInterfaceParametrizationDocViewModel" /> class.
        /// </summary>
        /// <param name="deviceModelManager">The device model manager.</param>
        public LocalUserInterfaceParametrizationDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }
    }
}
