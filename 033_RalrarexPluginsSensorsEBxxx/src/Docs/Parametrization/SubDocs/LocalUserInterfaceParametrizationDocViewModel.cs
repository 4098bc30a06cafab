/*
 * Local user interface sub-doc; everything except the association is inherited from
 * LocalUserInterfaceDocViewModelBase, and this class only ties it to the Parametrization doc.
 */
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.PluginInterfaces;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Parametrization.SubDocs
{
    public sealed class LocalUserInterfaceParametrizationDocViewModel
        : LocalUserInterfaceDocViewModelBase
    {
        public LocalUserInterfaceParametrizationDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // Null or any other item gives false.
            return item is ParametrizationTabbedDocViewModel;
        }
    }
}
