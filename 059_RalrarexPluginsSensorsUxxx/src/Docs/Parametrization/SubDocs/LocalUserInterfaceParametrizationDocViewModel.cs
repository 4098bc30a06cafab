/*
 * Parametrization variant of the local user interface document. It adds no members of its own and
 * passes the device model manager straight to its base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases;

namespace Ralrarex.Plugins.Sensors.Uxxx.Docs.Parametrization.SubDocs
{
    public sealed class LocalUserInterfaceParametrizationDocViewModel : LocalUserInterfaceDocViewModelBase
    {
        public LocalUserInterfaceParametrizationDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }
    }
}
