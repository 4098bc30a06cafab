/*
 * Defines the safety diagnosis document for the 580RS device model, built on the generic diagnosis
 * base with a device-model manager and a text provider. It also decides whether it belongs to a
 * given item and model.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Plugins.Sensors.EAMxxx.Pages;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Docs
{
    public class SafetyDiagnosisDocViewModel
         : DiagnosisDocViewModelBase<EAMxxxDeviceModel580RS>,
         IDependOnItemAndModel
    {

        public SafetyDiagnosisDocViewModel(
             IDeviceModelManager deviceModelManager,
            IPluginTextProvider textProvider)
            : base(deviceModelManager:deviceModelManager,textProvider: textProvider)
        { }

        /// <summary>
        /// Returns true only when the model object is a sensor, the manager maps that sensor to the
        /// 580RS model, and the item is a device page. Any other model object, including null,
        /// yields false without a lookup.
        /// </summary>
        public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
        {
            if (itemModel is ISensor device) 
            {
                var model = _deviceModelManager.GetDeviceModelFor(device);
                return item is DevicePage && model is EAMxxxDeviceModel580RS;
            }
            return false;
        }

    }

}
