/*
 * Provides the diagnosis document view model for EAMxxx sensors; the inherited base does the work,
 * and this class only decides which page and sensor it attaches to.
 */
using Autofac;
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EAMxxx.Pages;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Docs
{
    public class DiagnosisDocViewModel : DiagnosisDocViewModelBase<IEAMxxxDeviceModelBase>, IDependOnItemAndModel
    {
        public DiagnosisDocViewModel(IDeviceModelManager deviceModelManager, IPluginTextProvider textProvider)
            : base(deviceModelManager, textProvider)
        { }

        public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
        {
            // The && order means the device model is looked up only for sensors; a null model also
            // passes the 580RS exclusion, and the item must still be a DevicePage.
            return itemModel is ISensor sensor && GetDeviceModelFor(sensor) is not EAMxxxDeviceModel580RS && item is DevicePage;
        }
    }
}
